/*
 * A spinning pickup that finds the objects named player and score_get at Start and, once within 5
 * units of the player, destroys itself and adds its points to score.
 */
using UnityEngine;

public class coin : MonoBehaviour
{
    public Transform des;
    public Transform scor;
    public float fen;
    void Start()
    {
        des=GameObject.Find("player").GetComponent<Transform>();
        scor=GameObject.Find("score_get").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(transform.up*Time.deltaTime*100,Space.World);
        if(Vector3.Distance(transform.position,des.position)<=5f){
            Destroy(transform.gameObject);
            score s=scor.GetComponent<score>();
            // The cast applies to fen alone, so fen 2.7 at level 3 adds 6.
            s.scor += (int)fen*s.level;
        }
    }
}

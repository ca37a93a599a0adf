using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public GameObject baozha;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(transform.forward*Time.deltaTime*Speed,Space.World);
    }
    public float Speed=1;
    public float RotSpeed=100;
    private void OnCollisionEnter(Collision collision) {
        print (collision.transform.name);
        GameObject g = Instantiate(baozha,transform.position,transform.rotation);
        // Both the projectile and its explosion are removed 0.2 seconds after any collision.
        Destroy(gameObject,0.2f);
       
       Destroy(g,0.2f);
    }
}

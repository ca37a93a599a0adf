using UnityEngine;

public class crea : MonoBehaviour
{
    public GameObject gameobject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void myfunc(){
        // Spawns the object with a fixed rotation for two seconds.
        GameObject diao=Instantiate(gameobject,transform.position,Quaternion.Euler(50f,60f,70));
        Destroy(diao,2f);
    }
}

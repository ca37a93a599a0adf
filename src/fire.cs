/*
 * Starting 1 second after Start and then every 8 seconds, spawns guai and enables its
 * guaiwuzidong, shouji and NavMeshAgent components; the spawner destroys itself after 120 seconds.
 */
using UnityEngine;

public class fire : MonoBehaviour
{
    public GameObject guai;
    GameObject tmp;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("myfunc",1,8);
        Destroy(transform.gameObject,120f);
    }

    void myfunc(){
        tmp=Instantiate(guai,transform.position,transform.rotation);
        tmp.GetComponent<guaiwuzidong>().enabled=true;
        tmp.GetComponent<shouji>().enabled=true;
        tmp.GetComponent< UnityEngine.AI.NavMeshAgent>().enabled=true;
    }

}

using UnityEngine;

public class fuhuo : MonoBehaviour
{
    public GameObject guai;
    GameObject tmp;
    // Start is called before the first frame update
    void Start()
    {
        tmp=null;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps exactly one enemy alive: a new one spawns the frame after the previous is
        // destroyed.
        if(tmp==null){
            tmp=Instantiate(guai,this.transform.position,this.transform.rotation);
            tmp.GetComponent<guaiwuzidong>().enabled=true;
            tmp.GetComponent<shouji>().enabled=true;
            tmp.GetComponent< UnityEngine.AI.NavMeshAgent>().enabled=true;
        }
    }

}

/*
 * Enemy AI: finds the object named player, sets it as the NavMeshAgent destination while at least
 * 5 units away, faces it every frame, and fires zidan at it when within 15 units. It fires only
 * while the player is not in peace mode and its gongsu cooldown of 1 second has run out.
 */
using UnityEngine;
using UnityEngine.AI;

public class guaiwuzidong : MonoBehaviour
{
    public Transform des;
    NavMeshAgent agent;
    public Transform weapon;
    public GameObject zidan;
    public float gongsu;
    public float tim;

    public float hurt;
    // Start is called before the first frame update
    void Start()
    {
        agent=GetComponent<NavMeshAgent>();
        des=GameObject.Find("player").GetComponent<Transform>();
        gongsu=1;
    }

    // Update is called once per frame
    void Update()
    {
        float dis=Vector3.Distance(transform.position,des.position);
        if(dis>=5f&&des!=null){
            agent.SetDestination(des.position);
        }
        int gam=des.GetComponent<controll>().gam;
        if(dis<=15f&&gam!=0&&tim<=0){
            GameObject g1=Instantiate(zidan,weapon.position,transform.rotation);
            // hurt is set on this instance only, not on the prefab.
            g1.GetComponent<attack>().hurt=hurt;
            g1.transform.LookAt(des);
            tim=gongsu;
        }
        tim-=Time.deltaTime;
        transform.LookAt(des);
    }
}

/*
 * A projectile that flies along its forward axis at Speed and removes itself after 2 seconds, or
 * on its first collision or trigger contact. A collision spawns the pong effect and damages a
 * shouji or controll on the hit object by hurt; a trigger contact destroys the other object
 * outright.
 */
using UnityEngine;

public class attack : MonoBehaviour
{
    public Transform pong;
    public float Speed;
    public float hurt;
    public Transform baozha;

    void Start()
    {
        Destroy(gameObject,2f);
    }

    private void OnCollisionEnter(Collision collision) {
        print (collision.transform.name);
        GameObject g = Instantiate(pong.gameObject,transform.position,transform.rotation);
        shouji s = collision.transform.GetComponent<shouji>();
        if(s!=null){
            print ("jizhong");
            // Damage only lands if at least 1 hp would remain, e.g. hp 25 and hurt 20 leaves 5; hp
            // 15 and hurt 15 drops to 0, destroying the target and spawning the explosion and its
            // diaoluo drop.
            if(s.hp-hurt>=1f){
                s.hp -= (int)hurt;
            }
            else{
                s.hp = 0;
                Destroy(collision.gameObject,0);
                GameObject diao=Instantiate(baozha.gameObject,transform.position,transform.rotation);
                Destroy(diao,0.4f);
                Instantiate(s.diaoluo,transform.position,transform.rotation);
            }
        }
        controll c= collision.transform.GetComponent<controll>();
        if(c!=null){
            print (c.name);
            if(c.hp-hurt>=1f){
                c.hp -= (int)hurt;
            }
            else{
                c.hp = 0;
            }
        }
        
        Destroy(gameObject);
        Destroy(g,0.3f);
    }
    void Update()
    {
        transform.Translate(transform.forward*Time.deltaTime*Speed,Space.World);
    }
    void OnTriggerEnter(Collider other) {
        print (other.transform.name);
        Destroy(other.gameObject);
        Destroy(gameObject);
    }
    private void OnCollisionStay(Collision collision) {
    }
    private void OnCollisionExit(Collision collision) {
        
    }
}

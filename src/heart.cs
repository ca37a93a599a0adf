/*
 * Spinning pickup that heals the object named "player". While the player is within 5 units, it
 * moves 5 hp from its total into the player's controll component every half second, then destroys
 * itself once the total is spent.
 */
using UnityEngine;

public class heart : MonoBehaviour
{
    public Transform des;
    float tim = 1;
    public float total = 50;
    public Transform texiao;
    // Start is called before the first frame update
    void Start()
    {
        des = GameObject.Find("player").GetComponent<Transform>();
        tim = 1;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(transform.up * Time.deltaTime * 100, Space.World);
        if(Vector3.Distance(transform.position,des.position) <= 5)
        {
            // The timer runs down only while the player is in range: the first heal comes after 1
            // second, later ones every 0.5 s.
            if(tim<=0)
            {
                tim = 0.5f;
                controll c = des.GetComponent<controll>();
                // Heals only at 195 hp or below, so hp stops at 200.
                if (c.hp <= 195&&total>=0)
                {
                    c.hp = c.hp + 5;
                    total = total - 5;
                }
            }
            else
            {
                tim = tim - Time.deltaTime;
            }
            if(total <= 0)
            {
                Destroy(transform.gameObject,0.3f);
            }
        }
    }
}

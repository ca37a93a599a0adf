using UnityEngine;

public class shangsheng : MonoBehaviour
{
    public float upspeed;
    public bool reflag;

    public Transform maodian;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rises at upspeed units per second in local space.
        transform.Translate(Vector3.up*Time.deltaTime*upspeed);
        
     }
}

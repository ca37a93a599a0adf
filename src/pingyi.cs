using UnityEngine;

public class pingyi : MonoBehaviour
{
    public float upspeed;
    public bool reflag;

    public Transform maodian;
    // Start is called before the first frame update
    void Start()
    {
        reflag=false;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves continuously along local back at upspeed.
        transform.Translate(Vector3.forward*Time.deltaTime*(-upspeed));
    }
}

/*
 * Trigger that copies givispeed into upspeed on entering objects: through shangsheng for the
 * "test" tag, or through pingyi for the "pingyi" tag.
 */
using UnityEngine;

public class stop : MonoBehaviour
{
    float givispeed;
    

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag== "test")
        {
            other.transform.GetComponent<shangsheng>().upspeed = givispeed;
        }
        if(other.transform.tag== "pingyi")
        {
            other.transform.GetComponent<pingyi>().upspeed = givispeed;
        }
    }
}

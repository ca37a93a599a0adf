using UnityEngine;

public class CAMERA : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the camera toward target every frame without moving it.
        transform.LookAt(target);
    }
}

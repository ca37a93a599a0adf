using UnityEngine;

public class xuanzhuan : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // At 100 degrees per second about its own up axis, one full turn takes 3.6 s.
        transform.Rotate(transform.up * Time.deltaTime * 100, Space.World);
    }
}

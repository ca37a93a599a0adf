/*
 * Sets a destination with a right-click. A ray is cast from cam through the mouse position, and
 * the point where it hits a collider becomes the position of xunlu's des transform.
 */
using UnityEngine;
using UnityEngine.AI;

public class shubiao : MonoBehaviour
{
    public Camera cam;
    Ray ray;
    // Start is called before the first frame update
    void Start()
    {
        xunlu mover = GetComponent<xunlu>();
        if(mover != null)
        {
            // Putting des on this object's own position keeps xunlu from moving it before the
            // first click.
            mover.des.position = transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            Vector3 pos = Input.mousePosition;
            ray = cam.ScreenPointToRay(pos);
            RaycastHit hit;
            if(Physics.Raycast(ray,out hit))
            {
                xunlu mover = GetComponent<xunlu>();
                if(mover!= null)
                {
                    mover.des.position = hit.point;
                }
            }
        }
    }
}

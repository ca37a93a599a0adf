using UnityEngine;

public class Raycast : MonoBehaviour
{
    Ray ray;
    // Start is called before the first frame update
    void Start()
    {
        ray=new Ray(new Vector3(0,1,0),new Vector3(0,1,0));
        
    }

    // Update is called once per frame
    void Update()
    {
        // Casts along the object's forward each frame; the result is unused and only the gizmo
        // shows the ray.
        ray=new Ray(transform.position,transform.forward);
        RaycastHit info;
        Physics.Raycast(ray,out info);
    }
    private void OnDrawGizmos() {
        Gizmos.color=Color.red;
        Gizmos.DrawRay(ray);
    }
}

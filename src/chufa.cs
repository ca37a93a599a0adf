/*
 * Spins cube around its up axis at RotSpeed degrees per second; f starts the spin at 100, Exit
 * stops it.
 */
using UnityEngine;

public class chufa : MonoBehaviour
{
    public GameObject cube;
    public float RotSpeed;
    public void f()
    {
        RotSpeed=100;
    }
    public void Exit()
    {
        RotSpeed=0;
    }

    
    public void Update()
    {
        cube.transform.Rotate(Vector3.up*Time.deltaTime*RotSpeed);
        
    }
}

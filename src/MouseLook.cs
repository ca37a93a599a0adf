/*
 * Turns mouse motion into a first-person view: vertical movement pitches this object, horizontal
 * movement turns playerBody, and the Jump button steps the sensitivity.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 200f;
    public Transform playerBody;
    private float xRotation;



    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            print("abc");
           
            mouseSensitivity += 20;
            // Steps sensitivity by 30 and wraps it: 200 becomes 220, then 20, then 30;
            // non-negative values stay between 10 and 210.
            mouseSensitivity %= 200;
            mouseSensitivity += 10;
        }
        FreeLook();
    }
    void FreeLook()
    {
        float MouseXValue = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float MouseYValue = Input.GetAxis ("Mouse Y") * mouseSensitivity * Time.deltaTime;
        xRotation -= MouseYValue;
        // The clamp keeps pitch between straight up and straight down, so the view never flips
        // over.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

        playerBody.Rotate(Vector3.up * MouseXValue);
    }

}

using UnityEngine;

public class wuqidonghua : MonoBehaviour
{
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        // Note the inverted sense: any movement input sets run false, and standing still sets it
        // true.
        if(h != 0 || v != 0)
        {
            anim.SetBool("run", false);
            return;
        }
        else
        {
            anim.SetBool("run", true);
        }
    }
}

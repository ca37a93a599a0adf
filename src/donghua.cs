using UnityEngine;
using UnityEngine.SceneManagement;

public class donghua : MonoBehaviour
{
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim=GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Animator flags are true only on the frame the input starts, except run, which follows
        // held movement input.
        if(Input.GetMouseButtonDown(0)){
            anim.SetBool("change",true);
        }
        else anim.SetBool("change",false);


        float h=Input.GetAxis("Horizontal");
        float v=Input.GetAxis("Vertical");
        
        if(h!=0||v!=0)
        anim.SetBool("run",true);
        else anim.SetBool("run",false);
        if(Input.GetButtonDown("Jump")){
            anim.SetBool("jmp",true);
        }
        else anim.SetBool("jmp",false);
    }
}

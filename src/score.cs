using UnityEngine;
using TMPro;


public class score : MonoBehaviour
{
    public int scor;
    public int level;
    public TextMeshProUGUI fenshu;
    // Start is called before the first frame update
    void Start()
    {
        scor=0;
    }

    // Update is called once per frame
    void Update()
    {
        // One level per 40 points: 0 to 39 is level 1, 160 reaches level 5.
        level=1+scor/40;
        fenshu.text="当前分数："+scor.ToString()+"等级： "+level.ToString();
        // At level 5 the score line is replaced by a prompt.
        if(level>=5){
            fenshu.text="TRY TO ATTACK!";
        }
    }
}

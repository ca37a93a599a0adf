using UnityEngine;
using TMPro;

public class zidanku : MonoBehaviour
{
    public GameObject zidan;
    public GameObject baozha;
    public int num = 5;
    public int gett = 200;
    public TextMeshProUGUI c;
    // Start is called before the first frame update
    void Start()
    {
        // Resets any count set in the Inspector back to 5.
        num = 5;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(transform.up * Time.deltaTime * 5,  Space.World);
        if(num != 0)
        {
            // The label shows num × gett, so 5 × 200 = 1000.
            c.text = ("剩余子弹数：" + (num * gett).ToString());
        }else
        {
            c.text = ("拿完了！");
            // Runs once num is zero: one effect, then the delayed destroy.
            Destroy(transform.gameObject,0.5f);
            Destroy(Instantiate(baozha,transform.position,transform.rotation),0.4f);
            enabled=false;
        }
        
    }
}

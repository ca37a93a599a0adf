using UnityEngine;
using TMPro;

public class shengli : MonoBehaviour
{
    public TextMeshProUGUI win;
    public Transform des;
    // Start is called before the first frame update
    void Start()
    {
        des = GameObject.Find("player").GetComponent<Transform>();
        // The player object must carry controll with its shengli text assigned.
        des.GetComponent<controll>().shengli.text = ("YOU WIN!");
        print("win");
        win.text = "GAME WIN!";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

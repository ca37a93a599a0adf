using UnityEngine;
using TMPro;

public class shouji : MonoBehaviour
{
    public TextMeshProUGUI state;
    public int hp;

    public GameObject diaoluo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
        // Clamping to zero keeps the label from showing a negative HP in the frame before
        // destruction.
        if (hp <= 0)
        {
            hp = 0;
            Destroy(transform.gameObject);
        }
        state.text = "HP：" + hp.ToString();
        
    }
}

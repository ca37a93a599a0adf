/*
 * Button handler that logs a message and replaces c's text.
 */
using UnityEngine;
using TMPro;

public class xiugaiwenzi : MonoBehaviour
{
    public TextMeshProUGUI c;
    
    public void fun()
    {
        print("okok");
        c.text = "???";
    }
}

using UnityEngine;

public class LIGHT : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Light L=GetComponent<Light>();
        if(L!=null){
            // Dims the attached light at start, if there is one.
            L.intensity=0.2f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

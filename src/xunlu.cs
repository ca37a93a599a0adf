using UnityEngine;
using UnityEngine.AI;

public class xunlu : MonoBehaviour
{
    NavMeshAgent agent;
    public Transform des;
    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // Closes a fraction (deltaTime × 2) of the remaining gap each frame, so it eases in and
        // never quite arrives.
        transform.position = Vector3.Lerp(transform.position, des.position, Time.deltaTime*2);
    }
}

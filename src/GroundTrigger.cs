using UnityEngine;

public class GroundTrigger : MonoBehaviour
{
    public int groundObjects;

    public void OnTriggerEnter(Collider o)
    {
        if(o.tag == "_rock" || o.tag == "Wall"){
            groundObjects++;
        }
    }

    public void OnTriggerExit(Collider o)
    {
        if(o.tag == "_rock" || o.tag == "Wall"){
            groundObjects--;
        }
    }
}

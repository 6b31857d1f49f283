/*
 * Relays the player entering and leaving this object's trigger to an IActivator that Awake fetches
 * once from objectToActivate, calling Activate and then Deactivate.
 */
using UnityEngine;

public class Activator : MonoBehaviour
{
    public GameObject objectToActivate;

    private IActivator componentToActivate;

    private void Awake()
    {
        componentToActivate = objectToActivate.GetComponent<IActivator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Colliders with any other tag are ignored.
        if (other.tag == "Player")
        {
            componentToActivate.Activate();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            componentToActivate.Deactivate();
        }
    }
}

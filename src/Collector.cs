/*
 * When a collider tagged Collectable enters the trigger, its CollectableItem is told to fly to
 * this transform, marked as player or pet.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
    public enum CollectorType
    {
        Player,
        Pet
    }

    public CollectorType type;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag ==  "Collectable")
        {
            other.GetComponent<CollectableItem>().OnCollected(transform,type);
        }
    }
}

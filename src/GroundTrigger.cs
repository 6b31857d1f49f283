/*
 * Counts the colliders tagged "_rock" or "Wall" that currently overlap this trigger. StateMovement
 * treats any positive count as standing on ground when it decides whether a jump is allowed.
 */
using UnityEngine;

public class GroundTrigger : MonoBehaviour
{
    public int groundObjects;

    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "_rock" || other.tag == "Wall"){
            groundObjects++;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if(other.tag == "_rock" || other.tag == "Wall"){
            groundObjects--;
        }
    }
}

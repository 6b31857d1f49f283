/*
 * Starts the Animator's Loop state on layer 0 at a random normalized time, so copies of the same
 * object do not animate in step.
 */
using UnityEngine;

public class AnimationRandomizer : MonoBehaviour
{
	void Start ()
    {
        GetComponent<Animator>().Play("Loop", 0, Random.Range(0f,1f));   
	}
}

/*
 * Raises one tutorial step event when Invoke is called, then destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    public E_TutorialStep triggerType;
    public float delay;

    public void Invoke()
    {
        // A positive delay is waited in real time, so the trigger still fires while Time.timeScale
        // is 0.
        if (delay > 0)
        {
            StartCoroutine("RunDelayed");
        }
        else
        {
            Run();
        }
    }

    private void Run()
    {
        GlobalEvents.OnTutorialStep(triggerType);
        Destroy(gameObject);
    }

    private IEnumerator RunDelayed()
    {
        yield return new WaitForSecondsRealtime(delay);
        Run();
    }
}

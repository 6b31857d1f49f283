/*
 * Animates a set of gem Animators one after another when activated through IActivator, on the High
 * quality profile only. Start disables every Animator. PlayDelayed then enables them in array
 * order 0.1 seconds apart, so five gems are all running after 0.4 seconds. Stop halts that
 * coroutine and disables them all again.
 */
using UnityEngine;
using System.Collections;

public class GemSet : MonoBehaviour, IActivator
{
    public Animator[] gems;
    private string clipName = "loopB";

	void Start ()
    {
        foreach (Animator gem in gems)
        {
            gem.enabled = false;
        }
	}

    void StartPlaying()
    {
        StartCoroutine("PlayDelayed");
    }

    IEnumerator PlayDelayed() 
    {
        foreach (var gem in gems)
        {
            if (gem != null)
            {
                gem.enabled = true;
            }          
            yield return new WaitForSeconds(0.1f);
        }
    }

    void Stop()
    {
        // The string form of StopCoroutine only stops coroutines started by name, which is why
        // StartPlaying uses the string form.
        StopCoroutine("PlayDelayed");
        foreach (var gem in gems)
        {
            if (gem != null)
            {
                gem.enabled = false;
            }
        }
    }

    #region Activator

    public void Activate()
    {
        // Other profiles neither start nor stop the animation, so the gems stay as Start left
        // them.
        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.High)
        {
            StartPlaying();
        }
    }

    public void Deactivate()
    {
        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.High)
        {
            Stop();
        }
    }
    #endregion
}

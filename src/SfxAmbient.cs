/*
 * Starts or stops an ambient AudioSource with a 2 s volume fade, with Play fading toward 0.6 and
 * Stop toward 0.
 */
using System.Collections;
using UnityEngine;

public class SfxAmbient : MonoBehaviour
{
    public Sfx_Ambient type;
    public AudioSource source;

    public void Play()
    {
        source.Play();
        StopCoroutine("ChangeVolumeOverTime");
        StartCoroutine("ChangeVolumeOverTime", 0.6f);
    }

    public void Stop()
    {
        StopCoroutine("ChangeVolumeOverTime");
        StartCoroutine("ChangeVolumeOverTime", 0f);
    }

    /// <summary>
    /// Linear over scaled Time.time, so the fade freezes while timeScale is 0; from 0.3 to 0.6 the
    /// volume is 0.45 at 1 s. Only a target of exactly 0 stops the source.
    /// </summary>
    private IEnumerator ChangeVolumeOverTime(float volumeTarget)
    {
        float startTime = Time.time;

        float overTime = 2F;

        float startVolume = source.volume;
        while (Time.time < startTime + overTime)
        {
            source.volume = Mathf.Lerp(startVolume, volumeTarget, (Time.time - startTime) / overTime);
            yield return null;
        }

        source.volume = volumeTarget;
        if (volumeTarget == 0f)
        {
            source.Stop();
        }
    }
}

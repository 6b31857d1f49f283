/*
 * Plays the AudioSource on the same object at a random pitch between minPith and maxPith, either
 * at once or after delay seconds.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SfxSingle : MonoBehaviour
{
    public Sfx_Single sfxType;
    private AudioSource _audioSource;
    public float minPith, maxPith;
    public float delay;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public void Play()
    {
        // A Play before Awake has run finds no source and does nothing.
        if (_audioSource == null)
            return;

        _audioSource.pitch = Random.Range(minPith, maxPith);
        if (delay > 0f)
        {
            StartCoroutine("PlayDelayed");
        }
        else
        {
            _audioSource.Play();
        }
    }

    public void Pause()
    {
        _audioSource.Pause();
    }

    private IEnumerator PlayDelayed()
    {
        // Real time, so the delay still elapses while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(delay);
        _audioSource.Play();
    }
}

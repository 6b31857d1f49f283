/*
 * Plays a random clip from clips at volumeOveride, with pitch drawn between minPith and maxPith;
 * equal bounds give a fixed pitch.
 */
using UnityEngine;

public class SfxRandom : MonoBehaviour
{
    public Sfx_Random sfxRandomType;
    public AudioSource audioSource;
    public AudioClip[] clips;
    public float minPith, maxPith; //fi min == max exp 1 1 nu se va ranvomiza pith
    public float volumeOveride = 1f;

    public void Play()
    {
        audioSource.pitch = Random.Range(minPith, maxPith);
        audioSource.volume = volumeOveride;
        audioSource.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
        audioSource.Play();
    }
}

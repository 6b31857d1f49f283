/*
 * Steps through seqenceClips on one AudioSource, playing one clip per Play call after delay
 * seconds, with pitch and volume set at each call.
 */
using System.Collections;
using UnityEngine;

public class SfxSeqence : MonoBehaviour
{
    public Sfx_Sequence seqenceType;
    public AudioSource audioSource;
    public AudioClip[] seqenceClips;
    public int currentClip;
    public Coroutine currentCoroutine;
    public float minPith, maxPith; //fi min == max exp 1 1 nu se va ranvomiza pith
    public float delay;
    public float volumeOveride = 1f;

    public void Play(float resetSeqenceAfter)
    {
        audioSource.pitch = Random.Range(minPith, maxPith);
        audioSource.volume = volumeOveride;
        if (currentCoroutine != null)
        {
            StopCoroutine(currentCoroutine);
        }

        currentCoroutine = StartCoroutine(ResetDelayed(resetSeqenceAfter));
    }

    private IEnumerator ResetDelayed(float resetSeqenceAfter)
    {
        yield return new WaitForSeconds(delay);

        // Wraps only when the index equals the clip count, so three clips play 0, 1, 2, 0. A
        // positive resetSeqenceAfter rewinds to 0 unless a new Play stops this coroutine first.
        if (currentClip == seqenceClips.Length)
        {
            currentClip = 0;
        }

        audioSource.clip = seqenceClips[currentClip];
        audioSource.Play();
        currentClip++;

        if (resetSeqenceAfter > 0f)
        {
            yield return new WaitForSeconds(resetSeqenceAfter);
            currentClip = 0;
        }

        currentCoroutine = null;
    }
}

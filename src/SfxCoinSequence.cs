/*
 * Plays its AudioSources in turn, one per Play call. Each call waits a frame first and cancels the
 * previous call's pending reset.
 */
using System.Collections;
using UnityEngine;

public class SfxCoinSequence : MonoBehaviour
{
    public AudioSource[] sources;
    public int currentSource;
    public Coroutine currentCoroutine;

    public void Play(float resetSeqenceAfter = 0f)
    {
        if (currentCoroutine != null)
        {
            StopCoroutine(currentCoroutine);
        }

        currentCoroutine = StartCoroutine(ResetDelayed(resetSeqenceAfter));
    }

    private IEnumerator ResetDelayed(float resetSeqenceAfter)
    {
        yield return new WaitForSeconds(0f);

        // Wraps once the index reaches the end, so three sources play 0, 1, 2, 0. A positive
        // resetSeqenceAfter rewinds to 0 unless another Play comes first.
        if (currentSource == sources.Length)
        {
            currentSource = 0;
        }

        sources[currentSource].Play();
        currentSource++;

        if (resetSeqenceAfter > 0f)
        {
            yield return new WaitForSeconds(resetSeqenceAfter);
            currentSource = 0;
        }

        currentCoroutine = null;
    }
}

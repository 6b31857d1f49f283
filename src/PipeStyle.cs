/*
 * Play starts a coroutine that plays the tube sound at once. After fxDelay it emits 10 particles
 * and, only when the delay is not zero, turns on the player's main trail.
 */
using System.Collections;
using UnityEngine;

public class PipeStyle : MonoBehaviour
{
    public Transform spawnPoint;
    public ParticleSystem fx;
    
    public float fxDelay;

    public void Play()
    {
        StartCoroutine("PlayDelayed");
    }

    private IEnumerator PlayDelayed()
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.TubeIn);

        yield return new WaitForSeconds(fxDelay);

        if (fx)
        {           
            fx.Emit(10);
            // A style with zero delay emits particles but leaves the trail as it is.
            if (fxDelay != 0)
            {
                MSingleton<PlayerFxController>.Instance.EnableMainTrail(true);     
            }
        }
    }
}

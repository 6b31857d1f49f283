/*
 * Plays a dizzy effect: it emits ten particles, plays the dizzy sound and spins this object around
 * the angle axis for two seconds.
 */
using UnityEngine;
using System.Collections;

public class DizzyFx : MonoBehaviour
{
    public Vector3 angle;
    private bool _isEnabled;
    public ParticleSystem particles;

    public void Play()
    {
        // Calls made while the effect is running are ignored, so the two-second window is never
        // restarted early.
        if (!_isEnabled)
        {
            StopCoroutine("PlayDelayed");
            StartCoroutine("PlayDelayed");
        }
    }

    private IEnumerator PlayDelayed()
    {
        particles.Emit(10);
        _isEnabled = true;
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.Dizzy);
        yield return new WaitForSeconds(2);
        _isEnabled = false;
    }

    private void Update()
    {
        if (_isEnabled)
        {
            transform.RotateAroundLocal(angle, 8 * Time.deltaTime);
        }
    }
}

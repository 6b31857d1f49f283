/*
 * Shakes the object it sits on. Shake starts the ShakeType's entry of shakeSetings at its base
 * intensity; each frame the object jumps to a random offset of up to that intensity around the
 * local position it had in Awake, and the intensity falls by shake_decay per second. At zero the
 * object is put back exactly where it rests. A new shake replaces the one in progress.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake action;

    /// <summary>
    /// One entry per ShakeType, indexed by its value.
    /// </summary>
    public ShakeSetings[] shakeSetings = new ShakeSetings[]
    {
        new ShakeSetings { shake_decay = 0.5f, baseShake_intensity = 0.1f },
        new ShakeSetings { shake_decay = 0.5f, baseShake_intensity = 0.08f },
        new ShakeSetings { shake_decay = 0.6f, baseShake_intensity = 0.15f }
    };

    private Vector3 _restPosition;
    private float _intensity;
    private float _decay;

    private void Awake()
    {
        action = this;
        _restPosition = transform.localPosition;
    }

    public void Shake(ShakeType type)
    {
        ShakeSetings settings = shakeSetings[(int)type];
        _intensity = settings.baseShake_intensity;
        _decay = settings.shake_decay;
    }

    private void Update()
    {
        if (_intensity <= 0f)
        {
            return;
        }

        transform.localPosition = _restPosition + new Vector3(Random.Range(-_intensity, _intensity), Random.Range(-_intensity, _intensity), 0f);
        _intensity -= _decay * Time.deltaTime;

        if (_intensity <= 0f)
        {
            _intensity = 0f;
            transform.localPosition = _restPosition;
        }
    }
}

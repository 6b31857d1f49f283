/*
 * Animates a collected-item icon across the HUD. Init stores the target transform, sprite, effect
 * type and a completion callback. LerpAndDestroy then moves the icon toward the target and shrinks
 * it over 0.4 seconds before destroying it. DestroyIcon skips the flight and runs the same
 * callback at once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CollectedIconFx : MonoBehaviour
{
    public Transform _target;
	private const float LERP_TIME = 0.4f;
	private Action _onDestroyed;
	public Image icon;
    public ParticleSystem[] particles;
	private UiIconFxType _type;

	public CollectedIconFx Init(Transform target, Action onDestroyed, Sprite sprite, UiIconFxType type)
	{
		_type = type;
		_target = target;
		_onDestroyed = onDestroyed;
		icon.sprite = sprite;
		return this;
	}

	public void PlayParticleFx()
    {
        // particles is indexed by the UiIconFxType value, so its entries must follow that enum's
        // order.
        particles[(int)_type].Play();
    }

	public void LerpAndDestroy()
	{
		StartCoroutine("LerpOverTime");
	}

	private IEnumerator LerpOverTime()
	{
		var startTime = Time.time;
		Vector3 from = transform.position;
		Vector3 to = _target.position;
		// The icon shrinks to 0.09 of unit scale, so it reads as landing inside the target slot.
		var targetScale = Vector3.one * 0.09f;
		var startScale = transform.localScale;

		while (Time.time < startTime + LERP_TIME)
		{
			// The fraction is elapsed time over 0.4 seconds; for example, 0.2 seconds in gives
			// 0.5, the halfway point.
			transform.position = Vector3.Lerp(from, to, (Time.time - startTime) / LERP_TIME);
			transform.localScale = Vector3.Lerp(startScale, targetScale, (Time.time - startTime) / LERP_TIME);
			yield return null;
		}

        // Destroy is deferred to the end of the frame, so the callback and sound below still run.
        Destroy(gameObject);
        _onDestroyed();
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.OnCollected);
	}

	public void DestroyIcon()
	{
		_onDestroyed();
		Destroy(gameObject);
	}
}

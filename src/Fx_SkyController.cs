/*
 * Drives the menu sky's lightning with a self-restarting coroutine. It waits one second the first
 * time and a random delay after that, then fires animator trigger "0", "1" or "2" and plays a bolt
 * sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fx_SkyController : MonoBehaviour {

#pragma warning disable CS0649
	Animator _skyAnimator;
	Fx_Bolt[] _lightingBolts;
#pragma warning restore CS0649

	public Animator cloudLayout;

	bool _firstLoop = true;

	#region Lifecycle

	void Awake() {
		_skyAnimator = GetComponent<Animator>();
		_lightingBolts = transform.GetComponentsInChildren<Fx_Bolt>(true);
	}

	void Start() {
		StartCoroutine("SkyLoop");
	}

		
	#endregion Lifecycle




	IEnumerator SkyLoop() {
		if (_firstLoop) {
			yield return new WaitForSeconds(1f);
			_firstLoop = false;
		}
		else {
			// The integer Random.Range excludes its maximum, so the wait is 3 to 7 whole seconds.
			yield return new WaitForSeconds(Random.Range(3, 8));
		}
		int id = Random.Range(0, 3);
		_skyAnimator.SetTrigger(id.ToString());
		MSingleton<SoundManager>.Instance.PlayRandomSfx(Sfx_Random.LightBolt);

		StartCoroutine("SkyLoop");
	}

	public void SpawnBolt() {
		_lightingBolts[Random.Range(0, _lightingBolts.Length)].Enable();
	}
}

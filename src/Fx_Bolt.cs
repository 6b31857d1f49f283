/*
 * A lightning bolt that Fx_SkyController.SpawnBolt shows by activating its GameObject.
 */
using UnityEngine;

public class Fx_Bolt : MonoBehaviour {

	public void Enable() {
		gameObject.SetActive(true);
	}

	public void Disable() {
		gameObject.SetActive(false);
	}

}

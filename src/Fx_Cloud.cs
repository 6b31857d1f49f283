/*
 * Moves a cloud left at speed units per second and wraps it back to spawnX once it reaches
 * targetX. The cloud stays still on the Low quality profile, and the component turns itself off
 * without DeviceData.
 */
using UnityEngine;

public class Fx_Cloud : MonoBehaviour {
	bool _isActive = true;

	public float spawnX;
	public float targetX;
	public float speed;


	void Start() {
		if (MSingleton<DeviceData>.Instance == null) {
			enabled = false;
			return;
		}
		_isActive = MSingleton<DeviceData>.Instance.QualityProfile != E_QualutyProfile.Low;
	}

	void Update () {
		if (!_isActive) {
			return;
		}

		Vector3 v3 = transform.position;
		v3 = Vector3.MoveTowards(v3, v3 + Vector3.left, speed * Time.deltaTime);

		if (v3.x <= targetX) {
			v3 = new Vector3(spawnX, v3.y, v3.z);
		}

		transform.position = v3;
	}
}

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

		Vector3 position = transform.position;
		position = Vector3.MoveTowards(position, position + Vector3.left, speed * Time.deltaTime);

		if (position.x <= targetX) {
			position = new Vector3(spawnX, position.y, position.z);
		}

		transform.position = position;
	}
}

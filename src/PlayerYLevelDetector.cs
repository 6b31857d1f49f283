/*
 * Trails a point one unit above the player and tells any collider tagged CameraTrigger that it
 * enters to set a new camera position.
 */
using UnityEngine;

public class PlayerYLevelDetector : MonoBehaviour
{
    private Transform _playerTransform;

	void Start()
    {
        _playerTransform = PlayerManager.Instance.transform;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CameraTrigger")
        {
            other.GetComponent<CameraTrigger>().SetNewCameraPosition();
        }
    }

    /// <summary>
    /// Move detector towards the player's position
    /// </summary>
    void Update()
    {
        // The factor 30 × deltaTime is 0.5 at 60 fps, closing half the gap each frame. At 30 fps
        // or slower it reaches 1 and the detector snaps to the target.
        transform.position = Vector3.Lerp(transform.position, _playerTransform.position + Vector3.up, 30f * Time.deltaTime);
    }	
}

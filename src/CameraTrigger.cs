/*
 * Stores a CameraLerpData and passes it to CameraController.SetNewYPos when SetNewCameraPosition
 * runs.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
    public CameraLerpData target;

    public void Init(CameraLerpData target)
    {
        this.target = target;
    }

    public void SetNewCameraPosition()
    {
        MSingleton<CameraController>.Instance.SetNewYPos(target);
    }
}

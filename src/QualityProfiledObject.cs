/*
 * Deactivates its GameObject at start on Low quality devices. When GameData.Instance is null,
 * Awake first instantiates the PresistandData resource, before Start reads DeviceData.
 */
using UnityEngine;

public class QualityProfiledObject : MonoBehaviour
{
    void Awake()
    {
        if (GameData.Instance == null)
            Instantiate(Resources.Load("PresistandData"), Vector3.zero, Quaternion.identity);

       
    }

    void Start()
    {
        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.Low)
        {
            gameObject.SetActive(false);
        }
    }
}

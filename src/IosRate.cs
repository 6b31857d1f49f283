/*
 * Asks iOS to show its built-in App Store review prompt.
 */
using UnityEngine;

public class IosRate : MonoBehaviour
{
    public static void RateRequest()
    {
        UnityEngine.iOS.Device.RequestStoreReview();
    }

}

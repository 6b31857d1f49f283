/*
 * Saves a screenshot named after the current time when the key is pressed, with scale multiplying
 * the resolution.
 */
using UnityEngine;

public class ScreenShoot : MonoBehaviour
{
    public KeyCode key;
    public int scale;

    void Update()
    {
        if (Input.GetKeyDown(key))
        {
            ScreenCapture.CaptureScreenshot(System.DateTime.Now.ToString("__yyyy-MM-dd-hh-mm-ss") + ".png", scale);
        }
    }
}

/*
 * Shows the average frame rate on a UI Text every updateInterval seconds and colours it red below
 * 10, yellow below 30 and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
    public Text label;
    public float updateInterval = 0.5f;
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    void Start()
    {
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.unscaledDeltaTime;
        // Each frame adds its own rate scaled by timeScale, so the shown value is the mean of
        // per-frame rates and reads 0 while timeScale is 0. For example, frames of 0.02 s and 0.04
        // s add 50 and 25, which averages to 37.5.
        accum += Time.timeScale / Time.unscaledDeltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
          
            label.text = string.Format("{0:F2} FPS", fps);

            if (fps < 10)
                label.color = Color.red;
            else if (fps < 30)
                label.color = Color.yellow;
            else
                label.color = Color.green;

            // The interval restarts at full length, so any time overshot past zero is dropped.
            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }
}

/*
 * In Awake it registers as the singleton, reads system memory in megabytes, picks the quality
 * profile from it, fixes the frame rate at 60 and keeps the screen awake. In the editor the
 * profile is always High.
 */
using UnityEngine;
using PribeNex;

public class DeviceData : MSingleton<DeviceData>
{
    const int TARGET_FPS = 60;

    public E_QualutyProfile QualityProfile { get; private set; }
    public int MemorySize { get; private set; }

    public override void Awake()
    {
        base.Awake();

        MemorySize = SystemInfo.systemMemorySize;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // For example 2048 MB gives High and 768 MB gives Low.
        QualityProfile = (MemorySize < 1023) ? E_QualutyProfile.Low : E_QualutyProfile.High;
        Application.targetFrameRate = TARGET_FPS;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Debug.LogError("Change quality profile limits!");
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            QualityProfile = E_QualutyProfile.High;
        }

        Debug.Log(QualityProfile);
    }
}

/*
 * Stand-in for Unity's platform layer: Time on fixed simulated frames, Application (platform and
 * system language are set by the host; OpenURL prints "[url] ..."; Quit ends the run after
 * OnApplicationQuit), Screen, SystemInfo (the machine's memory unless the host overrides it),
 * Handheld ("[vibrate]"), iOS.Device ("[review]"), Input, Debug and the inspector attributes.
 */
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Returns the last deltaTime unchanged, while Unity's smoothDeltaTime is smoothed over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float frameTime)
        {
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            time += deltaTime;
            realtimeSinceStartup += frameTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { English, French, German, Polish, Spanish, Thai, Unknown }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate = -1;
        public static string identifier { get { return MT_Settings.GAME_BUNDLE_ID; } }

        public static void OpenURL(string url) { Engine.Print("[url] " + url); }

        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            Engine.QuitRequested = true;
            Engine.Print("[quit]");
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get; set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    public static class Handheld
    {
        public static void Vibrate() { Engine.Print("[vibrate]"); }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message?.ToString()); }

        public static void LogError(object message) { Engine.Print("[error] " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, while Unity's HeaderAttribute keeps it in its header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is dropped, so nothing is added with the component, while Unity keeps
        /// the type and adds the required component when the script is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}

namespace UnityEngine.iOS
{
    public static class Device
    {
        public static bool RequestStoreReview()
        {
            Engine.Print("[review]");
            return true;
        }
    }
}

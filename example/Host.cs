/*
 * The host: it does the engine's part and no more. Start registers the prefabs and scenes and
 * loads "Init"; Execute runs one typed command (wait, swipe, tap, key, click, app, show, quit).
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The order matters: reset first, then a fixed random seed so runs repeat, then platform,
    /// prefs and memory, so that scripts in "Init" read these values. The layer matrix and prefabs
    /// come before the scenes are registered and loaded. A memory of 0 leaves SystemInfo untouched.
    /// </summary>
    public static void Start(RuntimePlatform platform = RuntimePlatform.Android, string prefs = null, int memory = 0)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Application.platform = platform;
        if (prefs != null) PlayerPrefs.path = prefs;
        if (memory > 0) SystemInfo.systemMemorySize = memory;
        Level.LayerMatrix();
        Prefabs.Create();
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Init");
        Engine.Step();
    }

    public static void Execute(string line)
    {
        // The first word is the command and the second its argument. Only click reads a third
        // word; other extra words are ignored.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            // "wait" needs a number, because float.Parse throws on a missing argument.
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "swipe":
                // Any argument other than left, right or up, including none, swipes down by 100.
                var delta = arg == "left" ? new Vector2(-100f, 0f) : arg == "right" ? new Vector2(100f, 0f) : arg == "up" ? new Vector2(0f, 100f) : new Vector2(0f, -100f);
                LeanTouch.Swipe(delta);
                break;
            case "tap": LeanTouch.Tap(); break;
            case "key":
                // Enum.Parse matches the KeyCode name exactly, as in "key Escape". The extra Step
                // lets one frame see the press.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                Engine.Step();
                break;
            case "click": Click(arg, words.Length > 2 ? words[2] : null); break;
            // Only "app pause" sends true; any other argument, or none, sends false.
            case "app": Engine.Broadcast("OnApplicationPause", arg == "pause"); break;
            case "show": Show(); break;
            case "quit": Application.Quit(); break;
            default: Engine.Print("[host] unknown command: " + line); break;
        }
    }

    public static GameObject Find(string name)
    {
        // Matches an object active in the hierarchy named exactly `name` or `name(Clone)`. When
        // several match, the first in LiveObjects order wins.
        return Engine.LiveObjects.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)"));
    }

    /// <summary>Presses the object's button, and calls the method its inspector binding names.</summary>
    static void Click(string name, string method)
    {
        var target = Find(name);
        if (target == null)
        {
            Engine.Print("[host] no active object named " + name);
            return;
        }
        // The button's listeners run before the named method.
        target.GetComponent<Button>()?.onClick.Invoke();
        if (method == null) return;
        // The filter keeps only scripts on the target itself, not on its children. GetMethod with
        // empty types finds only public parameterless methods, and scripts without one are
        // skipped.
        foreach (var c in target.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == target))
            c.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(c, null);
    }

    /// <summary>
    /// Recurses up to the root, giving for example "Canvas/GameUI/UIPanelGamePlay/KeyCounter".
    /// </summary>
    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    static void Show()
    {
        // One snapshot of active objects serves both the popup list and the text dump.
        var live = Engine.LiveObjects.Where(g => g.activeInHierarchy).ToArray();
        Engine.Print(string.Format(CultureInfo.InvariantCulture, "[show] scene {0}, timeScale {1}", Engine.ActiveScene, Time.timeScale));
        var popups = live.Where(g => g.GetComponent<BasePopup>() != null || g.GetComponent<WaitingScreen>() != null || g.GetComponent<Tooltip>() != null);
        Engine.Print("[show] popups: " + string.Join(", ", popups.Select(g => g.name.Replace("(Clone)", ""))));
        foreach (var g in live)
        {
            var text = g.GetComponent<Text>();
            // A Text is printed only while enabled. A TextMesh is printed whenever its object is
            // active.
            if (text != null && text.enabled) Engine.Print("[show] " + Path(g.transform) + ": " + text.text);
            var mesh = g.GetComponent<TextMesh>();
            if (mesh != null) Engine.Print("[show] " + Path(g.transform) + ": " + mesh.text);
        }
    }
}

/*
 * Test helper: one game played through the host, as a user types it, with its own PlayerPrefs
 * file and everything the stand-ins print collected in Output.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game
{
    public readonly string prefs;
    readonly StringWriter output = new StringWriter();

    /// <summary>A new game; the same prefs file means a restart that sees the earlier saves.</summary>
    public Game(RuntimePlatform platform = RuntimePlatform.Android, string prefs = null, int memory = 2048, Action<Game> before = null)
    {
        this.prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(this.prefs);
        Engine.Out = output;
        PlayerPrefs.path = this.prefs;
        // A restart starts without the language loaded, as a new process does.
        typeof(Language).GetField("_texts", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // ... and without a store controller, which would still answer the earlier game's IapManager.
        foreach (var field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(IapManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        before?.Invoke(this);
        Host.Start(platform, this.prefs, memory);
    }

    public string Output { get { return output.ToString(); } }

    /// <summary>Runs typed commands; returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var line in lines) Host.Execute(line);
        return output.ToString().Substring(start);
    }

    /// <summary>The first run up to the map: language, then the prolog skipped.</summary>
    public Game ToMap()
    {
        Do("wait 3");
        if (Host.Find("SetLanguagePopup") != null) Do("click SetLanguagePopup OnButtonSelect_EN", "wait 2");
        if (Host.Find("PrologScene") != null) Do("click PrologScene OnButtonSkip", "wait 2");
        Assert.Equal("Menu", Engine.ActiveScene);
        return this;
    }

    public T Get<T>(string name) where T : Component
    {
        var target = Host.Find(name);
        Assert.True(target != null, "no active object " + name);
        return target.GetComponent<T>();
    }

    public string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    public string[] Popups()
    {
        return Engine.LiveObjects.Where(g => g.activeInHierarchy && g.GetComponent<BasePopup>() != null).Select(g => g.name.Replace("(Clone)", "")).ToArray();
    }
}

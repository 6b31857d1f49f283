/*
 * Plays the game end to end through Game, typing clicks, swipes, keys and waits, then checks scene
 * objects, Time.timeScale, popups, audio volumes and the printed output. Said and Game.Do both
 * measure what an action printed by slicing Output after its length before the action. ToLevelMap
 * saves a Tutorial result and reloads Menu so a level map past the tutorial can be reached.
 * Profile turns one run at a given memory size into a single line of quality-dependent features.
 * The tests lean on shared static state (Time, SoundManager, ProgressionManager, Engine), which is
 * why Game disables parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FeelTests
{
    /// <summary>
    /// Output only grows, so the text after the starting length is exactly what act printed.
    /// </summary>
    static string Said(Game game, Action act)
    {
        int start = game.Output.Length;
        act();
        return game.Output.Substring(start);
    }

    /// <summary>
    /// World x, summed up the parent chain by the stub Transform.
    /// </summary>
    static float X(string name) { return Host.Find(name).transform.position.x; }

    /// <summary>
    /// Saves a Tutorial result, then loads Menu and waits two simulated seconds before the map is
    /// used.
    /// </summary>
    static Game ToLevelMap(Game game)
    {
        ProgressionManager.Instance.SaveLevelResult("Tutorial", 0);
        SceneManager.LoadScene("Menu");
        game.Do("wait 2");
        return game;
    }

    [Fact]
    public void J13_Tutorial()
    {
        var game = new Game().ToMap();
        // The waits land on moments when the tutorial has paused the game (timeScale 0) behind its
        // dialog; shorter waits would check too early.
        game.Do("click LevelMapIcon_0 OnClick", "wait 5.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Language.Get("_TUT_STEP_A_01"), game.Text("Main"));
        game.Do("click Dialog_Popup OnClick", "wait 0.5");
        Assert.Equal(Language.Get("_TUT_STEP_A_02"), game.Text("Main"));

        game.Do("click Dialog_Popup OnClick", "wait 6.3");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Language.Get("_TUT_STEP_B_01"), game.Text("Main"));
        game.Do("click Dialog_Popup OnClick", "wait 0.6", "click Dialog_Popup OnClick", "wait 0.6");
        Assert.Equal(Language.Get("_TUT_STEP_B_03"), game.Text("Main"));
        Assert.Equal("Jump", game.Text("Description"));
        float x = X("Player");
        // While paused, a swipe left leaves the player where it was and keeps the tutorial popup;
        // only the asked swipe up resumes time and makes the player jump.
        game.Do("swipe left", "wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(x, X("Player"));
        Assert.Contains("Tutorial_Popup", game.Popups());
        game.Do("swipe up", "wait 0.2");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Host.Find("Player").transform.position.y > 1f);

        game.Do("wait 1.8");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Language.Get("_TUT_STEP_C_01"), game.Text("Main"));
        Assert.Equal("Jump", game.Text("Description"));
        // A scripted run through the rest of the tutorial; the marker may be printed by any of
        // these commands, so the whole printed output is searched.
        Assert.Contains("Tutorial Done", game.Do("swipe up", "wait 2", "swipe left", "wait 1.6", "swipe left", "wait 1.4", "swipe up",
            "wait 2.6", "click Dialog_Popup OnClick", "wait 0.6", "swipe up"));
        game.Do("wait 2");
        Assert.Contains("Result_Popup", game.Popups());
    }

    [Fact]
    public void J14_InLevelDialog()
    {
        var game = ToLevelMap(new Game().ToMap());
        // The in-level dialog opens with an empty Main text and hides the gameplay panel until it
        // is clicked.
        game.Do("click LevelMapIcon_1 OnClick", "wait 8.95");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { "Dialog_Popup" }, game.Popups());
        Assert.Null(Host.Find("UIPanelGamePlay"));
        Assert.Equal("", game.Text("Main"));
        float x = X("Player");

        game.Do("click Dialog_Popup OnClick", "wait 0.5");
        Assert.Equal(Language.Get("_DIALOG_01"), game.Text("Main"));
        game.Do("click Dialog_Popup OnClick", "wait 0.3");
        Assert.Equal(Language.Get("_DIALOG_02"), game.Text("Main"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(x, X("Player"));

        // Waiting while timeScale is 0 does not advance the dialog; only the click does.
        game.Do("wait 1");
        Assert.Equal(Language.Get("_DIALOG_02"), game.Text("Main"));
        Assert.Equal(0f, Time.timeScale);
        game.Do("click Dialog_Popup OnClick", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(game.Popups());
        Assert.NotNull(Host.Find("UIPanelGamePlay"));
        Assert.True(X("Player") > x);
    }

    [Fact]
    public void J23_Sound()
    {
        var game = new Game().ToMap();
        var sound = SoundManager.Instance;
        Assert.Contains("[audio] Crack", Said(game, () => sound.PlaySingleSfx(Sfx_Single.Crack)));
        // An unknown id logs this exact error text instead of playing anything.
        Assert.Contains("[error] Cant find the single sount : 0", Said(game, () => sound.PlaySingleSfx(0)));
        Assert.Contains("[audio] V_Killed", Said(game, () => sound.PlayRandomSfx(Sfx_Random.V_Killed)));
        sound.PlaySfxSeqence(Sfx_Sequence.Jump);
        Assert.Contains("[audio] Jump", game.Do("wait 0.1"));

        var forest = game.Get<AudioSource>("Forest");
        var tunels = game.Get<AudioSource>("Tunels");
        Assert.Contains("[audio] Forest", Said(game, () => sound.PlayAmbient(Sfx_Ambient.Forest)));
        game.Do("wait 1");
        // Volumes are compared to two decimals, so each fade must reach its level within the wait:
        // 0.3 for Forest after 1 s, 0.6 for Tunels after 2.1 s, with Forest stopped by then.
        Assert.Equal(0.3f, forest.volume, 2);
        Assert.Contains("[audio] Tunels", Said(game, () => sound.SwitchAmbient()));
        game.Do("wait 2.1");
        Assert.Equal(0.6f, tunels.volume, 2);
        Assert.False(forest.isPlaying);
        sound.StopCurrentAmbient();
        game.Do("wait 2.1");
        Assert.False(tunels.isPlaying);

        var settings = game.Do("click SettingsButton", "wait 0.5");
        Assert.Contains("[vibrate]", settings);
        Assert.Contains("[audio] Tap", settings);
        game.Do("click Settings_Popup OnButtonClose", "wait 0.5", "click MuteText");
        Assert.Equal(Language.Get("_SOUND_OFF"), Host.Find("MuteText").transform.Find("Label").GetComponent<Text>().text);
        // With sound muted, vibration is still printed but no audio line is.
        var muted = Said(game, () =>
        {
            sound.PlaySingleSfx(Sfx_Single.Crack);
            sound.PlayRandomSfx(Sfx_Random.V_Killed);
            sound.PlaySfxSeqence(Sfx_Sequence.Jump);
            sound.PlayAmbient(Sfx_Ambient.Forest);
            game.Do("click SettingsButton", "wait 0.5", "click Settings_Popup OnButtonClose", "wait 0.5");
        });
        Assert.Contains("[vibrate]", muted);
        Assert.DoesNotContain("[audio]", muted);
        sound.StopCurrentAmbient();
        game.Do("click MuteText");
        Assert.False(SoundManager.isMutted);

        ToLevelMap(game).Do("click LevelMapIcon_1 OnClick", "wait 7", "key Escape", "wait 0.3");
        // Escape pauses with a volume fade: partway after 0.3 s, 0 after 0.8 s; resuming fades
        // back up to 1.
        Assert.InRange(AudioListener.volume, 0.1f, 0.9f);
        game.Do("wait 0.5");
        Assert.Equal(0f, AudioListener.volume);
        game.Do("click Pause_Popup OnButtonPlay", "wait 0.6");
        Assert.InRange(AudioListener.volume, 0.1f, 0.9f);
        game.Do("wait 0.6");
        Assert.Equal(1f, AudioListener.volume);
    }

    /// <summary>
    /// Checks whether the first cloud drifts left on the map, then enters level 1 and jumps so the
    /// pools under Puller are filled.
    /// </summary>
    static string Profile(int memory)
    {
        var game = new Game(memory: memory).ToMap();
        float cloud = X("Cloud 0");
        game.Do("wait 1");
        bool drifts = X("Cloud 0") < cloud;
        ToLevelMap(game).Do("click LevelMapIcon_1 OnClick", "wait 7.5", "swipe up", "wait 0.1");
        var puller = Host.Find("Puller").transform;
        // Each pooled child's name minus its pool's name, so a child "X_Low(Clone)" in pool "X"
        // gives "_Low(Clone)".
        var pools = Enumerable.Range(0, puller.childCount).Select(puller.GetChild)
            .SelectMany(pool => Enumerable.Range(0, pool.childCount).Select(i => pool.GetChild(i).name.Replace(pool.name, "")))
            .Distinct();
        return string.Format("{0} clouds:{1} hq:{2} decor:{3} fireflies:{4} pools:{5} glow:{6} trail:{7}",
            DeviceData.Instance.QualityProfile, drifts, Host.Find("HQ_Decor") != null, Host.Find("QualityDecor") != null,
            game.Get<ParticleSystem>("Fireflies").emission.rateOverTime, string.Join(",", pools), Host.Find("fxGlow") != null,
            Host.Find("TrailA(Clone)") != null);
    }

    [Fact]
    public void J25_QualityProfile()
    {
        // 512 MB gives the Low profile and 2048 MB the High one.
        Assert.Equal("Low clouds:False hq:False decor:False fireflies:5 pools:_Low(Clone) glow:False trail:False", Profile(512));
        Assert.Equal("High clouds:True hq:True decor:True fireflies:20 pools:(Clone) glow:True trail:True", Profile(2048));
        // On OSXEditor, 512 MB still yields High.
        new Game(RuntimePlatform.OSXEditor, memory: 512).ToMap();
        Assert.Equal(E_QualutyProfile.High, DeviceData.Instance.QualityProfile);
    }

    [Fact]
    public void J26_VisualEffectsAndTools()
    {
        var game = new Game().ToMap();
        var sky = Host.Find("Sky").transform;
        var bolts = Enumerable.Range(0, 3).Select(i => sky.Find("Bolt " + i).gameObject).ToArray();
        float cloud = X("Cloud 0");
        int start = game.Output.Length;
        // 400 frames of 0.02 s, 8 s in all, recording whether any bolt is shown in each frame.
        var lit = Enumerable.Range(0, 400).Select(i => { game.Do("wait 0.02"); return bolts.Any(b => b.activeSelf); }).ToList();
        Assert.Contains("[audio] LightBolt", game.Output.Substring(start));
        // Frames before the first lit one are skipped, so a false afterwards proves a bolt
        // switched off again.
        Assert.Contains(false, lit.SkipWhile(on => !on));
        // Over those 8 s the cloud moved 4 units left; the next 20 s leave it right of where it
        // started.
        Assert.Equal(cloud - 4f, X("Cloud 0"), 0.01f);
        game.Do("wait 20");
        Assert.True(X("Cloud 0") > cloud);

        Func<int, float> scale = i => Host.Find("LevelMapIcon_" + i).transform.Find("MainBtn").localScale.x;
        Assert.NotEqual(scale(0), scale(2));
        float before = scale(4);
        var handle = game.Get<RectTransform>("Handle");
        Assert.Equal(Vector2.zero, handle.anchoredPosition);
        game.Get<EnhancedScroller>("LevelScroll").ScrollPosition = 300f;
        game.Do("wait 0.1");
        float value = game.Get<Scrollbar>("Scrollbar").value;
        Assert.True(value > 0f);
        // The handle follows the scrollbar value, e.g. a value of 0.5 gives (128, 10).
        Assert.Equal(value * 256f, handle.anchoredPosition.x, 2);
        Assert.Equal(value * 20f, handle.anchoredPosition.y, 2);
        Assert.NotEqual(before, scale(4));

        // The screenshot is written to the current directory, so it is pointed at a temporary
        // folder and restored and deleted in finally even if an assertion fails.
        string dir = Environment.CurrentDirectory, shots = Directory.CreateTempSubdirectory().FullName;
        try
        {
            Environment.CurrentDirectory = shots;
            Assert.Contains("[screenshot]", game.Do("key F12"));
            Assert.Single(Directory.GetFiles(shots, "*.png"));
        }
        finally
        {
            Environment.CurrentDirectory = dir;
            Directory.Delete(shots, true);
        }

        ToLevelMap(game).Do("click LevelMapIcon_1 OnClick");
        // Polls up to 300 frames (6 s) for scene "1", then runs one more frame.
        for (int i = 0; i < 300 && Engine.ActiveScene != "1"; i++) game.Do("wait 0.02");
        game.Do("wait 0.02");
        var grass = game.Get<Animator>("Grass");
        Assert.Equal("Loop", grass.current);
        Assert.True(grass.clipTime > 0.1f);
        Assert.Contains(game.Get<TrailRenderer>("DebugTrail").material.color, new[] { Color.red, Color.green, Color.blue });
        game.Do("wait 6");
        // 50.00 matches frames of 0.02 s, since 1 / 0.02 = 50.
        Assert.Equal("50.00 FPS", Host.Find("FPS").transform.Find("Label").GetComponent<Text>().text);
    }
}

/*
 * Drives the game through the Game harness in xUnit tests, issuing click and wait commands,
 * reading label text, open popups and the tagged output log, to check energy refills, the
 * full-version purchase, ads, the rate prompt, cross-promotion and social reporting. The helpers
 * seed progression and return to the Menu scene so that scene-load behaviour can be asserted. The
 * tests share singleton and static state, so each change to a static flag or list is undone in a
 * finally block. Building a new Game from the previous game's prefs stands for relaunching with
 * saved data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PribeNex;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
    /// <summary>
    /// Saves a result of 3 for each given level id, then reloads Menu and waits 2 so the map is
    /// rebuilt from the saved progress before the caller clicks icons.
    /// </summary>
    static void Seed(Game game, params string[] ids)
    {
        foreach (var id in ids) ProgressionManager.Instance.SaveLevelResult(id, 3);
        SceneManager.LoadScene("Menu");
        game.Do("wait 2");
    }

    /// <summary>
    /// Simulates coming back from the campaign scenario at the given index by setting the scenario
    /// and the static finished flag before loading Menu. It returns the output of the wait, so
    /// callers can assert on log lines such as ads or review prompts that are emitted on the way
    /// back.
    /// </summary>
    static string BackFrom(Game game, int index, bool finished = false)
    {
        ProgressionManager.Instance.SetScenarioToPlay(GameData.Instance.scenarios.availableCampaignScenarios[index]);
        ProgressionManager.wasLevelFinished = finished;
        SceneManager.LoadScene("Menu");
        return game.Do("wait 2");
    }

    /// <summary>
    /// Reads the label of the last active object that has a Tooltip. Last throws if no tooltip is
    /// showing, which fails the test.
    /// </summary>
    internal static string Tip()
    {
        return Engine.LiveObjects.Last(g => g.activeInHierarchy && g.GetComponent<Tooltip>() != null).GetComponent<Tooltip>().label.text;
    }

    /// <summary>
    /// Converts a minutes:seconds label to total seconds, for example "19:58" gives 19*60+58 =
    /// 1198. Only the first two fields are read.
    /// </summary>
    static int Seconds(string clock)
    {
        var parts = clock.Split(':');
        return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
    }

    [Fact]
    public void J4_Energy()
    {
        var game = new Game().ToMap();
        Seed(game, "Tutorial", "1", "2", "3");

        // The test expects level 3, which is already seeded, to leave energy at 5/5, while level 4
        // below costs one unit.
        game.Do("click LevelMapIcon_3 OnClick", "wait 3");
        Assert.Equal("3", Engine.ActiveScene);
        SceneManager.LoadScene("Menu");
        game.Do("wait 2");
        Assert.Equal("5/5", game.Text("EnergyAmount"));

        game.Do("click LevelMapIcon_4 OnClick", "wait 3");
        Assert.Equal("4", Engine.ActiveScene);
        SceneManager.LoadScene("Menu");
        game.Do("wait 2");
        Assert.Equal("4/5", game.Text("EnergyAmount"));
        int left = Seconds(game.Text("EnergyTimer"));
        // Simulated waiting must move the refill countdown down by exactly the seconds waited.
        game.Do("wait 10");
        Assert.Equal(left - 10, Seconds(game.Text("EnergyTimer")));

        Assert.Contains("[notification] " + Language.Get("_NOTIFICATION_TITLE") + ": " + Language.Get("_NOTIFICATION_BODY"), game.Do("quit"));
        game = new Game(prefs: game.prefs).ToMap();
        Assert.Equal("4/5", game.Text("EnergyAmount"));

        // Setting key "t" to "60" before relaunching is expected to leave energy at 0/5, which
        // exercises the out-of-energy path.
        PlayerPrefs.SetString("t", "60");
        game = new Game(prefs: game.prefs).ToMap();
        Assert.Equal("0/5", game.Text("EnergyAmount"));
        game.Do("click LevelMapIcon_4 OnClick", "wait 3");
        Assert.Equal("Menu", Engine.ActiveScene);
        Assert.Contains("NoEnergy_Popup", game.Popups());
        // The waits of 1190 and 10 bound the refill: no life returns after 1190 simulated seconds,
        // and one returns by 1200.
        game.Do("click NoEnergy_Popup OnButtonClose", "wait 1190");
        Assert.Equal("0/5", game.Text("EnergyAmount"));
        game.Do("wait 10");
        Assert.Equal("1/5", game.Text("EnergyAmount"));
    }

    [Fact]
    public void J16_FullVersion()
    {
        var game = new Game().ToMap();
        Seed(game, "Tutorial", "1", "2", "3");
        game.Do("click ShopButton", "wait 1");
        Assert.Equal("$1.99", game.Text("Price"));
        Assert.NotNull(Host.Find("Buy"));

        // Without LocalStore.paid the store purchase fails, so no PRO key may be written.
        game.Do("click Unlimited_Popup OnButtonBuy");
        Assert.Equal("Try again later", Tip());
        Assert.Equal(0, GameData.IS_PRO);
        Assert.False(EncryptedPlayerPrefs.HasKey("PRO"));

        LocalStore.paid = true;
        try { game.Do("click Unlimited_Popup OnButtonBuy", "wait 1"); }
        finally { LocalStore.paid = false; }
        Assert.Equal(Language.Get("_UNLIMITED_VERSION"), Tip());
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("PRO"));
        Assert.Empty(game.Popups());
        Assert.Null(Host.Find("EnergyButton"));
        Assert.Null(Host.Find("ShopButton"));

        game.Do("click LevelMapIcon_4 OnClick", "wait 3");
        Assert.Equal("4", Engine.ActiveScene);
        // A purchase is expected to hold lives at the maximum after a level is started.
        Assert.Equal(MTimer.MAX_LIVES, MTimer.Instance.currentLives);

        game = new Game(prefs: game.prefs).ToMap();
        Assert.Equal(1, GameData.IS_PRO);
        Assert.Null(Host.Find("ShopButton"));
    }

    [Fact]
    public void J17_Ads()
    {
        var game = new Game().ToMap();
        Seed(game, "Tutorial", "1", "2", "3");
        game.Do("click LevelMapIcon_4 OnClick", "wait 3");
        SceneManager.LoadScene("Menu");
        Assert.DoesNotContain("[ad]", game.Do("wait 2"));
        Assert.DoesNotContain("[ad]", BackFrom(game, 1));
        // The test expects the interstitial only on this third return, after MuteText has been
        // clicked, and expects audio to be paused while it shows.
        game.Do("click MuteText");
        Assert.Contains("[ad] chartboost interstitial", BackFrom(game, 2));
        Assert.True(AudioListener.pause);
        Assert.DoesNotContain("[ad]", BackFrom(game, 4));
        Assert.Equal(1, PlayerPrefs.GetInt("localRuns"));

        Assert.Equal("4/5", game.Text("EnergyAmount"));
        game.Do("click EnergyButton", "wait 1");
        Assert.NotNull(Host.Find("WatchAd"));
        // The rewarded ad must refill the single missing unit, taking energy from 4/5 to 5/5.
        Assert.Contains("[ad] chartboost rewarded", game.Do("click NoEnergy_Popup OnButtonWatchAd", "wait 1"));
        Assert.True(AudioListener.pause);
        Assert.Equal("5/5", game.Text("EnergyAmount"));

        // With the PRO flag saved, two further returns must show no ad.
        EncryptedPlayerPrefs.SetInt("PRO", 1);
        game = new Game(prefs: game.prefs).ToMap();
        Assert.DoesNotContain("[ad]", BackFrom(game, 4) + BackFrom(game, 4));
    }

    [Fact]
    public void J18_RatePrompt()
    {
        var game = new Game().ToMap();
        try
        {
            BackFrom(game, 10);
            Assert.Empty(game.Popups());
            BackFrom(game, 11, true);
            Assert.Empty(game.Popups());
            // The prompt must appear only after a finished return from index 10. An unfinished
            // return and a finished return from index 11 do not open it.
            BackFrom(game, 10, true);
            Assert.Equal(new[] { "RateUs_Popup" }, game.Popups());
            game.Do("click RateUs_Popup OnButtonLater", "wait 1");
            BackFrom(game, 10, true);
            // Choosing Rate opens the store URL, and the prompt is not shown again afterwards.
            Assert.Contains("[url] " + GameData.PLAYSTORE_URL, game.Do("click RateUs_Popup OnButtonRate", "wait 1"));
            Assert.Empty(game.Popups());
            BackFrom(game, 10, true);
            Assert.Empty(game.Popups());

            game = new Game(RuntimePlatform.IPhonePlayer).ToMap();
            Assert.Contains("[review]", BackFrom(game, 10, true));
        }
        finally { ProgressionManager.wasLevelFinished = false; }
    }

    [Fact]
    public void J20_MoreGames()
    {
        var game = new Game().ToMap();
        // An entry with the game's own bundle ID is added so the test can check that the popup
        // leaves it out.
        var own = new MoreGamesEntry { name = "Own", bundleID = MT_Settings.GAME_BUNDLE_ID, iosUrl = "https://own.example/ios", playstoreUrl = "https://own.example/android" };
        var entries = CrossPromotionManager.Instance.gamesData.gamesEntries;
        entries.Add(own);
        try { game.Do("click MoreGamesButton", "wait 1"); }
        finally { entries.Remove(own); }

        var buttons = Engine.LiveObjects.Where(g => g.activeInHierarchy && g.GetComponent<UI_MoreGamesButton>() != null).ToArray();
        // Output length is recorded before each click, so each click's log lines are cut out on
        // their own and then joined.
        var clicks = string.Concat(buttons.Select(b => { var before = game.Output.Length; b.GetComponent<Button>().onClick.Invoke(); return game.Output.Substring(before); }));
        Assert.Equal(3, buttons.Length);
        foreach (var name in new[] { "Pebble Hop", "Moonlit Miner", "Tiny Tower Chef" })
            Assert.Contains("[analytics] CrossPlatformClick {platform: Android, product: " + name + "}", clicks);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.tinytowerchef", clicks);
        Assert.DoesNotContain("Kite Rush", clicks);
        Assert.DoesNotContain("own.example", clicks);
    }

    [Fact]
    public void J22_Social()
    {
        var game = new Game().ToMap();
        Assert.True(SocialProxy.Instance.isSocial);
        var data = new[] { new AchievementProxyData("first_win", "g_first_win", "i_first_win"), new AchievementProxyData("collector", "g_collector", "i_collector") };
        MT_Settings.ACHIEVEMENT_PROXY_DATA.AddRange(data);
        try
        {
            var reported = new List<bool>();
            // Each progress report's success value is collected. Only the two ids added above are
            // expected to report.
            SocialProxy.onAchievementProgressReported = reported.Add;
            SocialProxy.Instance.ReportAchievementProgress("first_win", 100f);
            SocialProxy.Instance.ReportAchievementProgress("collector", 40f);
            SocialProxy.Instance.ReportAchievementProgress("missing", 100f);
            SocialProxy.Instance.LoadAchievements();
            Assert.Equal(new[] { true, true }, reported);
            // Only first_win, reported at 100, is expected to be unlocked. collector stays at 40.
            Assert.Equal(new[] { "first_win" }, SocialProxy.Instance.GetUnlockedAchievementIds());
        }
        finally
        {
            SocialProxy.onAchievementProgressReported = null;
            foreach (var d in data) MT_Settings.ACHIEVEMENT_PROXY_DATA.Remove(d);
        }
        Assert.Contains("[error] Achievement: missing is not implemented!", game.Output);

        SocialProxy.Instance.ReportScore(120);
        SocialProxy.Instance.isSocial = false;
        // While isSocial is false, opening the leaderboard must not log it, and the flag is
        // expected to be true again afterwards.
        SocialProxy.Instance.OpenLeaderboard();
        Assert.DoesNotContain("[social] leaderboard", game.Output);
        Assert.True(SocialProxy.Instance.isSocial);
        SocialProxy.Instance.OpenLeaderboard();
        Assert.Contains("[social] score 120", game.Output);
        Assert.Contains("[social] leaderboard", game.Output);
    }
}

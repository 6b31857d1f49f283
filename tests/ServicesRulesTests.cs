/*
 * Covers the services around play: tamper checks in EncryptedPlayerPrefs, energy lives rebuilt
 * from a saved time snapshot, levels that spend no life, ad scheduling and fallback, the
 * cross-promotion list, achievement ID mapping and purchases without a store. Some tests reach
 * private fields through reflection. Static fields and singleton data they change are put back in
 * finally blocks, so later tests start from the usual setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PribeNex;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServicesRulesTests
{
    /// <summary>
    /// Reports no video and no interstitial and throws if asked to show either, so a test passes
    /// only if the manager checks readiness before showing.
    /// </summary>
    sealed class NoAds : IAdProvider
    {
        public MT_AdProvider Provider() { return MT_AdProvider.UnityAds; }
        public bool HasRewardedVdo() { return false; }
        public void ShowRewardedVideo(Action<bool> callback) { throw new InvalidOperationException(); }
        public bool HasInterstitial() { return false; }
        public void ShowInterstitial(Action<bool> callback) { throw new InvalidOperationException(); }
    }

    static void Snapshot(double minutesAgo, int wait)
    {
        // Writes the snapshot time as a DateTime binary value, minutesAgo before now, and stores
        // wait under "t".
        EncryptedPlayerPrefs.SetString("sysString", DateTime.Now.AddMinutes(-minutesAgo).ToBinary().ToString());
        EncryptedPlayerPrefs.SetInt("t", wait);
    }

    static string Rewarded(Game game, List<bool> results)
    {
        // Returns only the output written during this call, so each call's ad line can be checked
        // alone.
        int start = game.Output.Length;
        AdsManager.Instance.ShowRewardedVideo(results.Add);
        return game.Output.Substring(start);
    }

    [Fact]
    public void EncryptedPrefsChangedBehindTheirBackReadAsDamaged()
    {
        new Game();
        EncryptedPlayerPrefs.SetInt("score", 7);
        // Copying both the value and its check to a new key still reads as damaged, so the check
        // only holds under the key it was written for.
        PlayerPrefs.SetString("bonus", PlayerPrefs.GetString("score"));
        PlayerPrefs.SetString("bonus_check", PlayerPrefs.GetString("score_check"));
        PlayerPrefs.SetString("score", "9");

        Assert.Equal("ERROR", EncryptedPlayerPrefs.GetString("score"));
        // Overwriting the raw value makes GetString return "ERROR" and GetInt return the given
        // default. A key that was never set also returns the default.
        Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("score", -1));
        Assert.Equal("ERROR", EncryptedPlayerPrefs.GetString("bonus"));
        Assert.Equal(5, EncryptedPlayerPrefs.GetInt("missing", 5));
    }

    [Fact]
    public void LivesComeBackFromTheTimeSinceTheSnapshot()
    {
        var game = new Game().ToMap();
        // A snapshot 30 minutes old with "t" 3600 restores to 3 of 5 lives. A 120-minute-old
        // snapshot fills all 5 and clears the timer text.
        Snapshot(30, 3600);
        game = new Game(prefs: game.prefs).ToMap();
        Assert.Equal("3/5", game.Text("EnergyAmount"));

        Snapshot(120, 3600);
        game = new Game(prefs: game.prefs).ToMap();
        Assert.Equal("5/5", game.Text("EnergyAmount"));
        Assert.Equal("", game.Text("EnergyTimer"));

        Snapshot(1, 60);
        // Overwriting the snapshot with a plain "0" outside the encrypted prefs leaves 0 lives.
        PlayerPrefs.SetString("sysString", "0");
        game = new Game(prefs: game.prefs).ToMap();
        Assert.Equal("0/5", game.Text("EnergyAmount"));
    }

    [Fact]
    public void LivesAreUsedUpToZeroAndAdded()
    {
        var game = new Game().ToMap();
        // Lives start full, so AddLive adds nothing and shows no tooltip. After MAX_LIVES uses,
        // the next UseLive fails with the no-energy tooltip.
        MTimer.Instance.AddLive();
        Assert.Null(Host.Find("Tooltip"));
        for (int i = 0; i < MTimer.MAX_LIVES; i++) Assert.True(MTimer.Instance.UseLive());

        Assert.False(MTimer.Instance.UseLive());
        Assert.Equal(Language.Get("_NO_ENERGY_TOOLTIP"), ServicesTests.Tip());
        MTimer.Instance.AddLive();
        Assert.Equal("+1 Energy", ServicesTests.Tip());
        Assert.Equal("1/5", game.Text("EnergyAmount"));
    }

    [Fact]
    public void FreeLevelsAndTheFullVersionSpendNoLife()
    {
        var game = new Game().ToMap();
        var scenarios = GameData.Instance.scenarios.availableCampaignScenarios;
        // All lives are drained first, so any level that spent one would fail the checks below.
        while (MTimer.Instance.UseLive()) { }
        try
        {
            foreach (var scenario in scenarios.Take(5))
            {
                // From level "4" on, only the unlocked full version lets the level start with 0
                // lives. The finally block resets IS_PRO so later tests run without it.
                if (scenario.levelID == "4") GameData.Instance.UnlockProVersion();
                MapManager.Instance.PlayLevel(scenario);
                Assert.Equal(scenario, ProgressionManager.Instance.CurrentScenario);
                Assert.Empty(game.Popups());
                Assert.Equal(0, MTimer.Instance.currentLives);
            }
        }
        finally { GameData.IS_PRO = 0; }
    }

    [Fact]
    public void InterstitialsEverySecondRunAndProvidersTakeTurns()
    {
        var game = new Game().ToMap();
        var runs = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            int start = game.Output.Length;
            AdsManager.Instance.TryToShowInterstitial(Language.Get("_LOADING"));
            runs.Add(game.Output.Substring(start).Trim());
        }
        // Only every second call shows an interstitial, and the provider alternates between runs.
        Assert.Equal(new[] { "", "[ad] chartboost interstitial Default", "", "[ad] unityads video" }, runs);

        var results = new List<bool>();
        // Rewarded videos also alternate providers, and each success reports true.
        Assert.Contains("[ad] chartboost rewarded", Rewarded(game, results));
        Assert.Contains("[ad] unityads rewardedVideo", Rewarded(game, results));
        Assert.Contains("[ad] chartboost rewarded", Rewarded(game, results));
        Assert.Equal(new[] { true, true, true }, results);
    }

    [Fact]
    public void RewardedVideoFallsBackToTheNextProviderOrFails()
    {
        var game = new Game().ToMap();
        var providers = (List<IAdProvider>)typeof(AdsManager).GetField("_providersRewardedVdo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdsManager.Instance);
        var results = new List<bool>();
        // The inserted provider is not ready, so the manager moves on to Chartboost.
        providers.Insert(0, new NoAds());
        Assert.Contains("[ad] chartboost rewarded", Rewarded(game, results));

        // With every ready provider removed, nothing is shown, HasRewardedVideo is false and the
        // callback gets false.
        providers.RemoveAll(p => p.HasRewardedVdo());
        Assert.Equal("", Rewarded(game, results));
        Assert.False(AdsManager.Instance.HasRewardedVideo());
        Assert.Equal(new[] { true, false }, results);
    }

    [Fact]
    public void OtherGamesNeedALinkForThePlatformAndLeaveThisGameOut()
    {
        new Game(RuntimePlatform.IPhonePlayer);
        var entries = CrossPromotionManager.Instance.gamesData.gamesEntries;
        var own = new MoreGamesEntry { name = "Own", bundleID = MT_Settings.GAME_BUNDLE_ID, iosUrl = "https://own.example/ios" };
        // The game's own bundle ID is left out of the list even with an iOS link. The finally
        // block removes the added entry again.
        entries.Insert(0, own);
        try
        {
            var names = CrossPromotionManager.Instance.GetListOfAvailableGames(false).Select(e => e.name);
            Assert.Equal(new[] { "Pebble Hop", "Moonlit Miner", "Kite Rush" }, names);
        }
        finally { entries.Remove(own); }
    }

    [Fact]
    public void AchievementIdsMapPerPlatform()
    {
        var data = new[] { new AchievementProxyData("first_win", "g_first_win", "i_first_win"), new AchievementProxyData("ios_only", "", "i_ios_only") };
        // The second ID column is used on the default platform and the third on iPhone. An empty
        // ID maps to null, and an unknown in-game ID logs an error. The finally block removes the
        // added rows from the static list.
        MT_Settings.ACHIEVEMENT_PROXY_DATA.AddRange(data);
        try
        {
            var game = new Game();
            Assert.Equal("g_first_win", SocialProxy.Instance.GetPlatformSpecificAchievementId("first_win"));
            Assert.Equal("first_win", SocialProxy.Instance.GetInGameAchievementID("g_first_win"));
            Assert.Null(SocialProxy.Instance.GetInGameAchievementID("i_first_win"));
            Assert.Null(SocialProxy.Instance.GetPlatformSpecificAchievementId("ios_only"));
            Assert.Null(SocialProxy.Instance.GetPlatformSpecificAchievementId("nope"));
            Assert.Contains("[error] Could'n find achievement data: nope", game.Output);

            new Game(RuntimePlatform.IPhonePlayer);
            Assert.Equal("i_ios_only", SocialProxy.Instance.GetPlatformSpecificAchievementId("ios_only"));
            Assert.Equal("first_win", SocialProxy.Instance.GetInGameAchievementID("i_first_win"));
            Assert.Null(SocialProxy.Instance.GetInGameAchievementID("g_first_win"));
        }
        finally
        {
            foreach (var d in data) MT_Settings.ACHIEVEMENT_PROXY_DATA.Remove(d);
        }
    }

    [Fact]
    public void PurchasesFailWhenTheStoreIsNotInitialized()
    {
        var game = new Game().ToMap();
        game.Do("click ShopButton", "wait 1");
        var field = typeof(IapManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static);
        var store = field.GetValue(null);
        // With the store controller cleared, buying returns false, restore reports false and a
        // "Try again later" tooltip shows without a waiting screen. The finally block puts the
        // saved controller back.
        field.SetValue(null, null);
        try
        {
            var restored = new List<bool>();
            Assert.False(IapManager.Instance.BuyProductByID("item_unlock"));
            IapManager.Instance.RestorePurchases(restored.Add);
            Assert.Equal("Try again later", ServicesTests.Tip());
            Assert.Null(Host.Find("WaitingScreen"));
            Assert.Equal(new[] { false }, restored);
        }
        finally { field.SetValue(null, store); }
    }
}

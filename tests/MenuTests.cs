/*
 * Runs the startup flow and the map menu through the Game host: first-run language choice, the
 * prolog, level map icons, settings, the quit prompt, info popups and localization. Cell reduces
 * one icon to a short string from which child objects are active. Seed writes results and reloads
 * the menu. At resolves a "Root/child" path. Several tests start a new Game on game.prefs to check
 * what carries over a restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    internal static string Cell(int index)
    {
        var cell = Host.Find("LevelMapIcon_" + index).transform;
        bool On(string path) { return cell.Find(path).gameObject.activeSelf; }
        // Milestone is checked first, so an active milestone wins over the other states. Its text
        // is the star count against the requirement.
        if (On("MainBtn/Milestone")) return "milestone " + cell.Find("MainBtn/Milestone/Stars").GetComponent<Text>().text;
        // An icon with neither Playable nor Locked active reads as "hidden".
        if (!On("MainBtn/Playable")) return On("MainBtn/Locked") ? "locked" : "hidden";
        // Counts the enabled star images, so a playable icon reads like "playable 2", with " next"
        // added when its Selector is active.
        int stars = Enumerable.Range(1, 3).Count(i => cell.Find("MainBtn/Playable/StarContainer/E_star " + i).GetComponent<Image>().enabled);
        return "playable " + stars + (On("MainBtn/Selector") ? " next" : "");
    }

    internal static void Seed(Game game, params int[] stars)
    {
        var scenarios = GameData.Instance.scenarios.availableCampaignScenarios;
        // stars[i] goes to scenario i in campaign order, so the list can be no longer than the
        // scenarios. Reloading Menu and waiting 2 s lets the map rebuild from the new results.
        for (int i = 0; i < stars.Length; i++) ProgressionManager.Instance.SaveLevelResult(scenarios[i].levelID, stars[i]);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        game.Do("wait 2");
    }

    internal static GameObject At(string path)
    {
        int slash = path.IndexOf('/');
        // Only the first path segment must be an active object. The rest is looked up with
        // transform.Find, which also finds inactive children, so callers can assert that a child
        // is hidden.
        var root = Host.Find(slash < 0 ? path : path.Substring(0, slash));
        Assert.True(root != null, "no active object " + path);
        return slash < 0 ? root : root.transform.Find(path.Substring(slash + 1)).gameObject;
    }

    static string Label(string path) { return At(path).GetComponent<Text>().text; }

    [Fact]
    public void J1_StartAndFirstRun()
    {
        var game = new Game();
        // With no saved language, the game stays in Init and shows the language popup. Choosing
        // Polish stores "PL" and moves on to the prolog.
        game.Do("wait 3");
        Assert.Equal("Init", Engine.ActiveScene);
        Assert.Equal(new[] { "SetLanguagePopup" }, game.Popups());
        game.Do("click SetLanguagePopup OnButtonSelect_PL", "wait 2");
        Assert.Equal("Prolog", Engine.ActiveScene);
        Assert.Equal("PL", PlayerPrefs.GetString("Language"));

        // The same prefs skip the language popup, but the prolog runs again until it is finished
        // or skipped. The third start goes straight to the map in Polish.
        var again = new Game(prefs: game.prefs);
        again.Do("wait 3");
        Assert.Empty(again.Popups());
        Assert.Equal("Prolog", Engine.ActiveScene);
        again.Do("click PrologScene OnButtonSkip", "wait 2");
        Assert.Equal("Menu", Engine.ActiveScene);

        var third = new Game(prefs: game.prefs);
        third.Do("wait 3");
        Assert.Equal("Menu", Engine.ActiveScene);
        Assert.Equal("Mapa świata", third.Text("Title"));
    }

    [Fact]
    public void J2_Prolog()
    {
        var game = new Game(before: g => PlayerPrefs.SetInt("languageSetupDone", 1));
        game.Do("wait 4");
        Assert.Equal("1/3", game.Text("Counter"));
        Assert.Equal("Long ago, the crystals of the valley lit up every night.", game.Text("Text"));

        // Next at 0.2 s into a page transition does not advance. The following click does, and the
        // page text is then fully visible.
        game.Do("click PrologScene OnButtonNext", "wait 0.2");
        Assert.Equal("1/3", game.Text("Counter"));
        game.Do("click PrologScene OnButtonNext");
        Assert.Equal("2/3", game.Text("Counter"));
        Assert.Equal(1f, game.Get<CanvasGroup>("Text").alpha);

        game.Do("click PrologScene OnButtonNext", "wait 2");
        Assert.Equal("3/3", game.Text("Counter"));
        // PrologDone is set only after the last page, or on Skip, not while paging.
        Assert.Equal(0, PlayerPrefs.GetInt("PrologDone"));
        game.Do("click PrologScene OnButtonNext", "wait 2");
        Assert.Equal("Menu", Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("PrologDone"));

        var skipper = new Game(before: g => PlayerPrefs.SetInt("languageSetupDone", 1));
        skipper.Do("wait 3", "click PrologScene OnButtonSkip", "wait 2");
        Assert.Equal("Menu", Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("PrologDone"));
    }

    [Fact]
    public void J3_LevelMap()
    {
        var game = new Game().ToMap();
        Assert.Equal(new[] { "playable 0", "locked" }, new[] { Cell(0), Cell(1) });
        game.Do("click LevelMapIcon_1 OnClick");
        // Clicking a locked level shows a tooltip and no popup.
        Assert.Equal("This level is locked", Label("Tooltip/Label"));
        Assert.Empty(game.Popups());

        // The seeded stars total 8. The milestone at icon 7 asks for 12, so clicking it opens
        // NotEnoughStarsPopup as well as the tooltip.
        Seed(game, 2, 1, 1, 1, 1, 1, 1);
        Assert.Equal("8", game.Text("StarLabel"));
        Assert.Equal(new[] { "playable 2", "milestone 8/12" }, new[] { Cell(0), Cell(7) });
        game.Do("click LevelMapIcon_7 OnClick");
        Assert.Equal("This level is locked", Label("Tooltip/Label"));
        Assert.Equal(new[] { "NotEnoughStarsPopup" }, game.Popups());
        game.Do("click NotEnoughStarsPopup OnButtonClose", "wait 0.5");

        game.Do("click LevelMapIcon_1 OnClick", "wait 1");
        // Starting level 1 shows a loading screen, and the level scene is active 2 s later.
        Assert.Equal("Loading...", Label("WaitingScreen/Label"));
        game.Do("wait 2");
        Assert.Equal("1", Engine.ActiveScene);
    }

    [Fact]
    public void J15_SettingsAndSoundToggle()
    {
        var game = new Game().ToMap();
        game.Do("click SettingsButton", "wait 0.5");
        // The default platform shows Quit and hides RestorePurchases. The iPhone run below shows
        // the reverse.
        Assert.True(At("Settings_Popup/Quit").activeSelf);
        Assert.False(At("Settings_Popup/RestorePurchases").activeSelf);
        game.Do("click Settings_Popup OnBtnLanguage_TH");
        Assert.Equal("แผนที่โลก", game.Text("Title"));
        game.Do("click Settings_Popup OnBtnLanguage_EN");
        Assert.Equal("World Map", game.Text("Title"));

        var pages = game.Do("click Settings_Popup OnButtonPrivacyPolicy", "click Settings_Popup OnButtonRateUs");
        // Only the "[url]" lines are compared, in click order: the privacy policy first, then the
        // store page.
        Assert.Equal(new[] { "[url] " + GameData.PRIVACY_POLICY_URL, "[url] " + GameData.PLAYSTORE_URL }, pages.Split('\n').Where(l => l.StartsWith("[url]")).ToArray());
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));

        // Muting silences all audio output, even on the way into the prolog.
        game.Do("click MuteText");
        Assert.Equal("Sound: Off", Label("MuteText/Label"));
        Assert.DoesNotContain("[audio]", game.Do("click Settings_Popup OnButtonReplayProlog", "wait 2"));
        Assert.Equal("Prolog", Engine.ActiveScene);

        // The mute setting carries over the restart. Tapping the sprite turns sound back on and
        // stores soundPause 0.
        var again = new Game(RuntimePlatform.IPhonePlayer, game.prefs).ToMap();
        Assert.Equal("Sound: Off", Label("MuteText/Label"));
        again.Do("click MuteSprite");
        Assert.Equal("SoundOn", again.Get<Image>("MuteSprite").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("soundPause"));
        Assert.Contains("[audio] PopupShow", again.Do("click SettingsButton", "wait 0.5"));
        Assert.False(At("Settings_Popup/Quit").activeSelf);
        Assert.True(At("Settings_Popup/RestorePurchases").activeSelf);
        Assert.Contains("[url] " + GameData.APPSTORE_URL, again.Do("click Settings_Popup OnButtonRateUs"));
    }

    [Fact]
    public void J19_QuitPrompt()
    {
        var game = new Game().ToMap();
        // The first Escape closes the star info popup instead of prompting to quit. Only a second
        // Escape opens QuitGame_Popup.
        game.Do("click StarsButton", "wait 0.5", "key Escape");
        Assert.DoesNotContain("QuitGame_Popup", game.Popups());
        game.Do("wait 0.5", "key Escape", "wait 0.5");
        Assert.Equal(new[] { "QuitGame_Popup" }, game.Popups());
        Assert.Contains("[quit]", game.Do("click QuitGame_Popup OnButtonQuitGame", "wait 1"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void J21_InfoPopups()
    {
        var game = new Game().ToMap();
        Assert.Contains("[audio] PopupShow", game.Do("click StarsButton", "wait 0.5"));
        Assert.Equal(new[] { "StarInfoPopup" }, game.Popups());
        game.Do("click StarInfoPopup OnButtonClose", "wait 0.5");
        Assert.Empty(game.Popups());

        // The seeded stars total 3+3+3+1 = 10, so the milestone popup reads 10/12.
        Seed(game, 3, 3, 3, 1, 0, 0, 0);
        game.Do("click LevelMapIcon_7 OnClick", "wait 0.5");
        Assert.Equal("10/12", Label("NotEnoughStarsPopup/MissingStars"));
        game.Do("key Escape", "wait 0.5");
        Assert.Empty(game.Popups());
    }

    [Fact]
    public void J24_Localization()
    {
        var game = new Game().ToMap();
        Assert.Equal("World Map", Language.Get("_MAP_TITLE"));
        // A missing key comes back unchanged rather than empty.
        Assert.Equal("_NO_SUCH_KEY", Language.Get("_NO_SUCH_KEY"));

        Language.SwitchLanguage(LanguageCode.PL);
        Assert.Equal("Mapa świata", game.Text("Title"));
        Language.SwitchLanguage(LanguageCode.TH);
        Assert.Equal("แผนที่โลก", game.Text("Title"));
        // Thai switches the title to a Thai font, and world text such as the sign's TextMesh is
        // switched too.
        Assert.Equal("ThaiFont", game.Get<Text>("Title").font.name);
        Assert.Equal(LanguageCode.TH, Language.CurrentLanguage());
        Assert.Equal("ไปยังถ้ำ", game.Get<TextMesh>("Sign").text);
    }
}

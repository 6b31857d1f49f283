/*
 * Checks rules of the level map icons and of startup recovery. Cells lists the first count icons
 * through MenuTests.Cell, and Seed saves star counts for the first campaign scenarios in order,
 * then reloads the menu. The tests cover unlocking levels and milestones, damaged progression
 * data, and an unknown saved language code.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuRulesTests
{
    static string[] Cells(int count) { return Enumerable.Range(0, count).Select(MenuTests.Cell).ToArray(); }

    [Fact]
    public void LevelMapIconIsPlayableWhenFirstOrAfterASaveAndAMilestoneAlsoNeedsStars()
    {
        var game = new Game().ToMap();
        // On a fresh save, only the first icon is playable.
        Assert.Equal(new[] { "playable 0", "locked", "locked" }, Cells(3));

        // Icons 6 to 8 are shown. The seeded stars total 11, one short of the 12 the milestone at
        // icon 7 asks for, so it stays a milestone. Raising the last result to 2 makes 12, and
        // icon 7 becomes playable and marked next.
        MenuTests.Seed(game, 2, 2, 2, 2, 1, 1, 1);
        Assert.Equal(new[] { "playable 1", "milestone 11/12", "locked" }, Cells(9).Skip(6));

        MenuTests.Seed(game, 2, 2, 2, 2, 1, 1, 2);
        Assert.Equal(new[] { "playable 2", "playable 0 next", "locked" }, Cells(9).Skip(6));
    }

    [Fact]
    public void DamagedProgressionStartsFreshWithNoStars()
    {
        var game = new Game().ToMap();
        ProgressionManager.Instance.SaveLevelResult("Tutorial", 3);
        // Turning the saved 3 into 30 makes the data unreadable. On restart an error is logged,
        // the stars start at 0 and the PROGRESSION key is deleted.
        PlayerPrefs.SetString("PROGRESSION", PlayerPrefs.GetString("PROGRESSION").Replace(":3", ":30"));

        var again = new Game(prefs: game.prefs).ToMap();
        Assert.Contains("[error] Progression data damaged!", again.Output);
        Assert.Equal("0", again.Text("StarLabel"));
        Assert.Equal(new[] { "playable 0", "locked" }, Cells(2));
        Assert.False(PlayerPrefs.HasKey("PROGRESSION"));
    }

    [Fact]
    public void AnUnknownLanguageCodeFallsBackToEnglish()
    {
        // These flags skip the language popup and the prolog, so the game goes straight to the
        // map.
        void Seen(Game g) { PlayerPrefs.SetInt("languageSetupDone", 1); PlayerPrefs.SetInt("PrologDone", 1); }

        var game = new Game(before: g => { Seen(g); PlayerPrefs.SetString("Language", "de"); }).ToMap();
        // "de" has no language data, so the error is logged with the code in upper case and the
        // title falls back to English. "th" loads without error.
        Assert.Contains("[error] ERORR: There is no language: [DE]", game.Output);
        Assert.Equal("World Map", game.Text("Title"));

        var thai = new Game(before: g => { Seen(g); PlayerPrefs.SetString("Language", "th"); }).ToMap();
        Assert.Equal("แผนที่โลก", thai.Text("Title"));
        Assert.DoesNotContain("[error] ERORR", thai.Output);
    }
}

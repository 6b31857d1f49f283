/*
 * Checks rules in level "1" that scripted play in LevelTests reaches only with difficulty: how the
 * result popup turns diamonds into stars and keeps the best saved count, how swipes are classified
 * and gated, and how the movement state machine handles unknown or duplicate transitions and
 * states. Each test starts from LevelTests.Level1 and then drives the game with game.Do steps or
 * by calling its objects directly. Diamond counts are forced through reflection on SesionStats.
 * Logged errors are read by slicing game.Output from a length recorded before the action.
 */
using System.Collections.Generic;
using System.Linq;
using PribeNex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelRulesTests
{
    [Fact]
    public void ResultStarsNeedHalfThreeQuartersOrAllDiamondsAndKeepTheBest()
    {
        var game = LevelTests.Level1();
        // The dialog stops play; the result popup animates on unscaled time.
        LevelTests.Until(game, () => Host.Find("Dialog_Popup") != null);
        // The count is written through reflection, so each row sets the popup's diamond total
        // without collecting anything in play.
        var diamonds = typeof(SesionStats).GetProperty("Diamonds");
        // Each tuple is diamonds collected, stars expected lit, and best stars saved for level
        // "1". Out of 4 diamonds, 2 lights one star, 3 lights two and 4 lights three. The rows run
        // in order on one save, so the last row, 1 diamond after a 4, shows the saved best staying
        // at 3.
        foreach (var (got, stars, best) in new[] { (0, 0, 0), (1, 0, 0), (2, 1, 1), (3, 2, 2), (4, 3, 3), (1, 0, 3) })
        {
            diamonds.SetValue(SesionStats.Instance, got);
            // The popup is created directly with an empty callback, so no level end is needed to
            // open it.
            var popup = (Result_Popup)PopupManager.Instance.CreatePopup(PopupType.ResultPopup, new Result_Popup_Data(() => { }));
            // The 2-second wait gives the star effects time to start before they are counted.
            game.Do("wait 2");
            Assert.Equal(got + "/4", popup.diamondLabel.text);
            Assert.Equal(stars, popup.starFxFx.Count(s => s.isPlaying));
            Assert.Equal(best, ProgressionManager.Instance.GetScenarioSaveData("1").collectedStars);
            // Continuing from this popup lets the next row open a new one with the next diamond
            // count.
            popup.OnButtonContinue();
            game.Do("wait 0.5");
        }
    }

    [Fact]
    public void SwipesGoByTheDominantAxisUnlessLockedDisabledOrPaused()
    {
        var game = LevelTests.Level1();
        LevelTests.Play(game, "to 1");
        var seen = new List<string>();
        var detector = SwipeDetector.Instance;
        detector.onSwipeLeft += () => seen.Add("left");
        detector.onSwipeRight += () => seen.Add("right");
        detector.onSwipeUp += () => seen.Add("up");
        detector.onSwipeDown += () => seen.Add("down");

        // (-50, 20) is mostly horizontal and gives left. (30, 30) has equal axes and gives
        // nothing. (10, -40) is mostly vertical and gives down.
        LeanTouch.Swipe(new Vector2(-50f, 20f));
        LeanTouch.Swipe(new Vector2(30f, 30f));
        LeanTouch.Swipe(new Vector2(10f, -40f));
        Assert.Equal(new[] { "left", "down" }, seen);

        // A locked direction and the static inputEnabled flag each suppress a swipe, so neither of
        // the next two adds an entry.
        detector.lockSwipeUp = true;
        LeanTouch.Swipe(new Vector2(0f, 50f));
        detector.lockSwipeUp = false;
        SwipeDetector.inputEnabled = false;
        LeanTouch.Swipe(new Vector2(50f, 0f));
        SwipeDetector.inputEnabled = true;
        Assert.Equal(2, seen.Count);

        // Escape pauses the game, and a swipe while paused is not reported.
        game.Do("key Escape", "wait 0.5");
        LeanTouch.Swipe(new Vector2(50f, 0f));
        Assert.Equal(2, seen.Count);
        // With isInTutorial set, the same swipe is reported although the game is still paused. The
        // finally block clears the flag so later steps run without it.
        ProgressionManager.Instance.isInTutorial = true;
        try { LeanTouch.Swipe(new Vector2(50f, 0f)); }
        finally { ProgressionManager.Instance.isInTutorial = false; }
        Assert.Equal("right", seen.Last());
    }

    [Fact]
    public void FsmLogsAndIgnoresUnknownTransitionsAndRefusesDuplicates()
    {
        var game = LevelTests.Level1();
        LevelTests.Play(game, "to 1");
        int start = game.Output.Length;
        // While the player is in the Movement state, PortalExit has no matching transition. It is
        // logged and ignored, so the player keeps running: x grows by more than 1 in 0.2 s and the
        // state stays active.
        GlobalEvents.OnGameStateChanged(GameState.PortalExit);
        float x = LevelTests.Pos.x;
        game.Do("wait 0.2");
        Assert.True(LevelTests.Pos.x > x + 1f);
        Assert.True(LevelTests.Move.isActive);

        var movement = LevelTests.Move;
        var killed = Host.Find("Player").GetComponent<StateKilled>();
        // Both additions are refused and each logs an "exists" error, so the count stays at 3,
        // even though "toDeath" is a new name.
        movement.AddTransition(new FsmTransition(E_FsmTransition.toKilled.ToString(), killed));
        movement.AddTransition(new FsmTransition("toDeath", killed));
        Assert.Equal(3, movement.Transitions.Count);

        // Two sample states share the ID "S" in a bare machine. The second AddState logs that S
        // exists. Running b then logs that S doesn't exist and leaves no current state.
        var machine = new FsmBaseMachine<FsmBaseState>();
        var holder = new GameObject("SampleStates");
        var a = holder.AddComponent<Sample_SFMState_A>();
        var b = holder.AddComponent<Sample_FSMState_B>();
        a.stateID = b.stateID = "S";
        machine.AddState(a);
        machine.AddState(b);
        machine.RunFSM(b);
        Assert.Null(machine.CurrentState);

        var printed = game.Output.Substring(start);
        Assert.Contains("[error] Movement   --- toMovement -->   (doesnt exist)", printed);
        Assert.Contains("[error] Transition toKilled, exists", printed);
        Assert.Contains("[error] Transition toDeath, exists", printed);
        Assert.Contains("[error] State S exists", printed);
        Assert.Contains("[error] State S doesn't exist", printed);
    }
}

/*
 * Plays level "1" end to end through the Game host in scripted steps, checking movement, enemies,
 * pickups, teleports, level objects, the timer, pausing and the result screen. Level1 reaches the
 * level from the map. Play extends the host's commands with "to X" and "dialog", both built on
 * Until, which polls in 0.02-second waits for at most 1500 steps, that is 30 seconds of game time.
 * The shared step arrays replay one route so later checks start from the same spot. Tests assign a
 * new Level1 to game when they need a fresh run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Route through the opening dialog to x 31, where a jump is made that lands in the mushroom
    /// section.
    /// </summary>
    static readonly string[] ToMushroomJump = { "dialog", "to 31", "wait 0.3", "swipe up" };
    /// <summary>
    /// Extends the mushroom route with a ground pound at x 40.5, which removes EnemyBug, and an
    /// attack at x 53, which removes EnemyFlower, so the player reaches the later parts of the
    /// level alive.
    /// </summary>
    static readonly string[] PastTheEnemies = { "dialog", "to 31", "wait 0.3", "swipe up", "to 40.5", "swipe down", "to 53", "swipe right" };

    /// <summary>Level "1" from the map, returned on its first frame.</summary>
    internal static Game Level1()
    {
        var game = new Game().ToMap();
        // A saved Tutorial result makes LevelMapIcon_1 playable. The Menu scene is reloaded so the
        // map is rebuilt with that result.
        ProgressionManager.Instance.SaveLevelResult("Tutorial", 0);
        SceneManager.LoadScene("Menu");
        game.Do("wait 2", "click LevelMapIcon_1 OnClick");
        // Until returns without failing when its step cap runs out, so the scene is asserted right
        // after.
        Until(game, () => Engine.ActiveScene == "1");
        Assert.Equal("1", Engine.ActiveScene);
        return game;
    }

    /// <summary>
    /// Each read looks the player up again, so these properties stay valid after a restart replaces
    /// the scene.
    /// </summary>
    internal static Vector3 Pos { get { return Host.Find("Player").transform.position; } }
    internal static StateMovement Move { get { return Host.Find("Player").GetComponent<StateMovement>(); } }
    static Vector3 Cam { get { return Host.Find("Camera").transform.position; } }

    internal static string Until(Game game, Func<bool> done)
    {
        var output = new StringBuilder();
        // done is checked before every step, so a condition that is already true costs no wait.
        // The 1500-step cap bounds a condition that never comes true at 30 s. Output is collected
        // so callers can search it for audio and error lines.
        for (int i = 0; i < 1500 && !done(); i++) output.Append(game.Do("wait 0.02"));
        return output.ToString();
    }

    /// <summary>Host commands, plus "to X" (run until the player passes x) and "dialog" (tap each of the dialog's lines once it shows).</summary>
    internal static string Play(Game game, params string[] steps)
    {
        var output = new StringBuilder();
        foreach (var step in steps)
        {
            if (step.StartsWith("to "))
            {
                // The invariant culture makes "40.5" parse the same whatever the machine's locale.
                float x = float.Parse(step.Substring(3), CultureInfo.InvariantCulture);
                // The target depends on direction. Running right, the step waits for x >= X, and
                // running left, for x <= X, so "to -7.4" works after a swipe left. While the
                // player object is missing, the condition stays false.
                output.Append(Until(game, () => Host.Find("Player") != null && (Move.xDirection > 0 ? Pos.x >= x : Pos.x <= x)));
            }
            else if (step == "dialog")
            {
                // The step waits for the popup, taps it twice with half-second gaps, then waits
                // until the gameplay panel is back before the next step.
                output.Append(Until(game, () => Host.Find("Dialog_Popup") != null));
                output.Append(game.Do("wait 0.5", "click Dialog_Popup OnClick", "wait 0.5", "click Dialog_Popup OnClick"));
                output.Append(Until(game, () => Host.Find("UIPanelGamePlay") != null));
            }
            else output.Append(game.Do(step));
        }
        return output.ToString();
    }

    static float Peak(Game game, float seconds)
    {
        float top = Pos.y;
        // Samples y every 0.02 s for the given time and keeps the highest value, starting from the
        // current height.
        for (float t = 0; t < seconds; t += 0.02f) { game.Do("wait 0.02"); top = Math.Max(top, Pos.y); }
        return top;
    }

    static int LitStars(Game game) { return Enumerable.Range(1, 3).Count(i => game.Get<ParticleSystem>("StarFx " + i).isPlaying); }

    [Fact]
    public void J5_PlayerControls()
    {
        var game = Level1();
        Play(game, "to 1");
        float x = Pos.x;
        // A swipe down on the ground moves the player 2.5 to 3.5 units forward within 0.3 s and
        // leaves it off the ground.
        game.Do("wait 0.2", "swipe down", "wait 0.1");
        Assert.InRange(Pos.x - x, 2.5f, 3.5f);
        Assert.False(Move.isHittingGround);

        // The player runs left to the wall at x -7.4 and jumps. A second swipe up from the wall
        // turns it right and lifts it above y 6.5.
        Play(game, "swipe left", "to -7.4", "wait 0.2", "swipe up", "wait 0.2");
        Assert.Equal(-1, Move.xDirection);
        Assert.InRange(Pos.y, 2f, 5f);
        game.Do("swipe up", "wait 0.2");
        Assert.Equal(1, Move.xDirection);
        Assert.True(Pos.y > 6.5f, "second jump from the wall: y " + Pos.y);

        Play(game, "to 15");
        // The camera leads the player by 0 to 6.5 units and holds y 3 here, then y 5 after the
        // dialog at x 30.
        Assert.InRange(Cam.x - Pos.x, 0f, 6.5f);
        Assert.Equal(3f, Cam.y, 2);
        Play(game, "dialog", "to 30");
        Assert.Equal(5f, Cam.y, 2);

        // A ground pound at x 40.5 lands on EnemyBug. The shake is checked just after the landing
        // state ends.
        Play(game, "to 31", "wait 0.3", "swipe up", "to 40.5", "swipe down");
        Assert.True(Move.isHittingGround);
        Until(game, () => !Move.isHittingGround);
        game.Do("wait 0.06");
        Assert.NotEqual(Vector3.zero, Host.Find("Shake").transform.localPosition);
        Assert.Null(Host.Find("EnemyBug"));

        Play(game, "to 50");
        // A 0.2-second stretch of normal running is measured first, so the attack run can be
        // required to cover more than 1.4 times that distance.
        x = Pos.x;
        game.Do("wait 0.2");
        float run = Pos.x - x;
        x = Pos.x;
        game.Do("swipe right", "wait 0.2");
        Assert.True(Move.isAttacking);
        Assert.True(Pos.x - x > run * 1.4f, "attack run " + (Pos.x - x) + " vs " + run);

        game = Level1();
        Play(game, "to 1");
        // Disabling Ground leaves nothing underneath, so within 0.3 s the player drops below y -2.
        Host.Find("Ground").SetActive(false);
        game.Do("wait 0.3");
        Assert.True(Pos.y < -2f, "no ground below: falls, y " + Pos.y);
    }

    [Fact]
    public void J6_Enemies()
    {
        var game = Level1();
        Play(game, ToMushroomJump);
        Play(game, "to 46");
        // EnemyBug patrols, and at x 46 it is expected between x 43.05 and 45. Turning back into
        // it gives a Bite and game over.
        Assert.InRange(Host.Find("EnemyBug").transform.position.x, 43.05f, 45f);
        var bitten = Play(game, "swipe left", "wait 1.5");
        Assert.Contains("[audio] Bite", bitten);
        Assert.Equal(new[] { "GameOver_Popup" }, game.Popups());

        game = Level1();
        Play(game, ToMushroomJump);
        // The same bug dies from a ground pound, with a kill sound and a Blood animation. The
        // flower dies from an attack at x 53, and no popup appears.
        var pounded = Play(game, "to 40.5", "swipe down", "wait 0.3");
        Assert.Null(Host.Find("EnemyBug"));
        Assert.Contains("[audio] EnnemyKilled", pounded);
        Assert.Contains("Blood", new[] { "BloodA", "BloodB" }.Select(b => game.Get<Animator>(b).current));
        var slashed = Play(game, "to 53", "swipe right", "to 64");
        Assert.Null(Host.Find("EnemyFlower"));
        Assert.Contains("[audio] EnnemyKilled", slashed);
        Assert.Empty(game.Popups());

        game = Level1();
        Play(game, ToMushroomJump);
        Play(game, "to 58");
        // The player paces between about x 57.5 and 59 by turning at each edge until the flower
        // fires. The loop is capped at 500 steps.
        for (int i = 0; i < 500 && Host.Find("EnemyFlowerProjectile") == null; i++)
            game.Do(Pos.x > 59f && Move.xDirection > 0 ? "swipe left" : Pos.x < 57.5f && Move.xDirection < 0 ? "swipe right" : "wait 0.02");
        Assert.NotNull(Host.Find("EnemyFlowerProjectile"));
        if (Move.xDirection < 0) game.Do("swipe right");
        // Turning away as the shot comes: the player runs off slower than the shot, which meets the
        // wider MainTrigger steps before the body.
        var projectile = Host.Find("EnemyFlowerProjectile").transform;
        // The player turns away once the shot is within 1.1 units. The shot still ends the run,
        // but without the Bite sound.
        Until(game, () => projectile.position.x - Pos.x < 1.1f);
        var shot = Play(game, "swipe left", "wait 1.5");
        Assert.DoesNotContain("[audio] Bite", shot);
        Assert.Equal(new[] { "GameOver_Popup" }, game.Popups());
    }

    [Fact]
    public void J7_Collecting()
    {
        var game = Level1();
        Play(game, "to 17");
        // At x 17 the level still has all 4 diamonds uncollected.
        Assert.Equal("4", game.Text("DiamondLabel"));
        Assert.NotNull(Host.Find("Key"));
        var taken = Play(game, "to 20");
        Assert.Null(Host.Find("Key"));
        Assert.Contains("[audio] Collect_01", taken);
        Assert.NotNull(Host.Find("CollectedIconFx"));
        // The key shows in the counter only after the next dialog, not at pickup.
        Assert.Equal("0", game.Text("KeyCounter"));
        Play(game, "dialog");
        Assert.Equal("1", game.Text("KeyCounter"));
        Play(game, PastTheEnemies);
        var portal = Play(game, "to 69");
        Assert.Contains("[audio] PortalIn", portal);
        // Entering the portal at x 69 uses the key, and the counter returns to 0.
        Assert.Equal("0", game.Text("KeyCounter"));

        game = Level1();
        // A jump at x 17.5 passes over the key. The portal then stays shut: it plays
        // PortalDisabled and never PortalIn.
        Play(game, "to 17.5", "swipe up");
        Play(game, PastTheEnemies);
        Assert.NotNull(Host.Find("Key"));
        Assert.Equal("0", game.Text("KeyCounter"));
        var refused = Play(game, "to 72");
        Assert.Contains("[audio] PortalDisabled", refused);
        Assert.DoesNotContain("[audio] PortalIn", refused);
    }

    [Fact]
    public void J8_Teleports()
    {
        var game = Level1();
        Play(game, PastTheEnemies);
        Play(game, "to 60");
        // During the teleport SJ010's renderer is hidden and Fade plays FadeIn. The player and the
        // camera both arrive at x 84.
        Until(game, () => !game.Get<Renderer>("SJ010").enabled);
        Assert.Equal("FadeIn", game.Get<Animator>("Fade").current);
        Until(game, () => Pos.x > 80f);
        Assert.Equal(84f, Pos.x, 1);
        Assert.Equal(84f, Cam.x, 1);
        Play(game, "to 86");
        Assert.True(game.Get<Renderer>("SJ010").enabled);

        // The pipe plays Tunels and moves the player and the camera to x 122, and the player then
        // runs at ground level y 0.
        var pipe = Until(game, () => Pos.x > 100f);
        Assert.Contains("[audio] Tunels", pipe);
        Assert.Equal(122f, Pos.x, 1);
        Assert.Equal(122f, Cam.x, 1);
        Play(game, "to 125");
        Assert.Equal(0f, Pos.y, 1);
    }

    [Fact]
    public void J9_LevelObjects()
    {
        var game = Level1();
        // The moving block lands within the first 0.3 s of the level, at y 0, with a hit sound and
        // a camera shake.
        var fall = game.Do("wait 0.3");
        Assert.Contains("[audio] MovingHit", fall);
        Assert.Equal(0f, Host.Find("MovingBlock").transform.position.y, 1);
        Assert.NotEqual(Vector3.zero, Host.Find("Shake").transform.localPosition);

        Play(game, "to 1", "swipe up");
        // The peak of a normal jump is the baseline for the mushroom bounce below.
        float jump = Peak(game, 0.8f);
        // A jump under x -3.8 breaks Ceiling and leaves a diamond_small behind.
        var crack = Play(game, "swipe left", "to -3.8", "swipe up", "wait 0.3");
        Assert.Null(Host.Find("Ceiling"));
        Assert.Contains("[audio] Crack", crack);
        Assert.NotNull(Host.Find("diamond_small"));

        Play(game, "swipe right");
        Play(game, ToMushroomJump);
        float bounce = Peak(game, 1.1f);
        Assert.True(bounce > jump + 2f, "mushroom " + bounce + " vs jump " + jump);
        // The three gem animators run until the player passes x 47, and from there all are
        // disabled.
        var gems = Enumerable.Range(1, 3).Select(i => game.Get<Animator>("Gem " + i)).ToArray();
        Assert.All(gems, g => Assert.True(g.enabled));
        Play(game, "to 47");
        Assert.All(gems, g => Assert.False(g.enabled));

        // Running on past x 128 drops the player below y -3, which ends the run with game over.
        Play(game, "to 53", "swipe right", "to 128");
        Until(game, () => game.Popups().Length > 0);
        Assert.True(Pos.y < -3f);
        Assert.Equal(new[] { "GameOver_Popup" }, game.Popups());
    }

    [Fact]
    public void J10_TimerAndGameOver()
    {
        var game = Level1();
        Play(game, "to 1", "wait 1");
        // After 1 s of play the label shows the scenario's time limit minus 1.
        Assert.Equal((ProgressionManager.Instance.CurrentScenario.timeLimit - 1).ToString(), game.Text("TimeLabel"));
        Play(game, "dialog", "to 31", "wait 5");
        int left = int.Parse(game.Text("TimeLabel"));
        game.Do("wait 5");
        // Five more seconds take 4 to 6 off the label, allowing for rounding at either end.
        Assert.InRange(int.Parse(game.Text("TimeLabel")), left - 6, left - 4);
        // Letting the time run out stops the player at x 31.25, shows game over and sets timeScale
        // to 0.
        game.Do("wait 55");
        Assert.Equal(31.25f, Pos.x, 1);
        Assert.Equal("0", game.Text("TimeLabel"));
        Assert.Equal(new[] { "GameOver_Popup" }, game.Popups());
        Assert.Equal(0f, Time.timeScale);
        // Escape on the game-over popup closes it, and the game returns to the Menu scene.
        game.Do("key Escape", "wait 0.5");
        Assert.Empty(game.Popups());
        game.Do("wait 1.5");
        Assert.Equal("Menu", Engine.ActiveScene);

        game = Level1();
        Play(game, ToMushroomJump);
        // Once the gameplay panel is gone, Escape brings the game-over popup rather than a pause,
        // and closing it returns to the Menu scene.
        Until(game, () => Host.Find("UIPanelGamePlay") == null);
        game.Do("key Escape", "wait 1.2");
        Assert.Equal(new[] { "GameOver_Popup" }, game.Popups());
        game.Do("click GameOver_Popup OnButtonClose", "wait 2");
        Assert.Equal("Menu", Engine.ActiveScene);
    }

    [Fact]
    public void J11_Pause()
    {
        var game = Level1();
        Play(game, "to 5");
        // The first Escape pauses with a sound and timeScale 0. A second Escape keeps the pause
        // popup open, and the player does not move meanwhile.
        var paused = game.Do("key Escape", "wait 0.5");
        float x = Pos.x;
        Assert.Contains("[audio] pause", paused);
        Assert.Equal(0f, Time.timeScale);
        game.Do("key Escape", "wait 1");
        Assert.Equal(new[] { "Pause_Popup" }, game.Popups());
        Assert.Equal(x, Pos.x);

        // Play restores timeScale 1 and closes the popup. The pause button reopens it, and
        // cancelling the game leads to the Menu scene.
        game.Do("click Pause_Popup OnButtonPlay", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(game.Popups());
        Assert.True(Pos.x > x);

        game.Do("click UIPanelGamePlay OnButtonPause", "wait 0.5");
        Assert.Equal(new[] { "Pause_Popup" }, game.Popups());
        game.Do("click Pause_Popup OnButtonCancelGame", "wait 1.5");
        Assert.Equal("Menu", Engine.ActiveScene);
    }

    [Fact]
    public void J12_LevelResult()
    {
        var game = Level1();
        // This route collects 2 of the 4 diamonds, which gives one star at the result screen and
        // saves 1 for level "1".
        Play(game, "to 4.6", "swipe up");
        Play(game, PastTheEnemies);
        Play(game, "to 124", "swipe up");
        Until(game, () => Host.Find("Result_Popup") != null);
        game.Do("wait 2");
        Assert.Equal("2/4", game.Text("Diamonds"));
        Assert.Equal(1, LitStars(game));
        Assert.Equal(1, ProgressionManager.Instance.GetScenarioSaveData("1").collectedStars);

        game.Do("click Result_Popup OnButtonContinue", "wait 3");
        Assert.Equal("Menu", Engine.ActiveScene);
        Assert.Equal("1", game.Text("StarLabel"));
        // On the map, only the first star image of level 1's icon is enabled.
        var stars = Host.Find("LevelMapIcon_1").transform.Find("MainBtn/Playable/StarContainer");
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(1, 3).Select(i => stars.Find("E_star " + i).GetComponent<Image>().enabled));
        var scroller = game.Get<EnhancedScroller>("LevelScroll");
        // The map scrolls to 140 units before the next level's cell. Math.Max clamps the result at
        // 0, so a cell near the top keeps the scroller at its start.
        float next = scroller.GetScrollPositionForCellViewIndex(2, EnhancedScroller.CellViewPositionEnum.Before);
        Assert.Equal(Math.Max(0f, next - 140f), scroller.ScrollPosition);
    }
}

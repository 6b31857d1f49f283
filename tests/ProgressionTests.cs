/*
 * Saves several results, restarts on the same prefs, and checks that level "1" keeps its best
 * count of 2 after a later 1 and that the total is rebuilt as 2 + 3 = 5.
 */
using Xunit;

public class ProgressionTests
{
    [Fact]
    public void BestStarsAreKeptAndTheTotalRecomputedAcrossRestarts()
    {
        var game = new Game().ToMap();
        ProgressionManager.Instance.SaveLevelResult("1", 2);
        ProgressionManager.Instance.SaveLevelResult("1", 1);
        ProgressionManager.Instance.SaveLevelResult("2", 3);

        new Game(prefs: game.prefs).ToMap();

        Assert.Equal(2, ProgressionManager.Instance.GetScenarioSaveData("1").collectedStars);
        Assert.Equal(5, ProgressionManager.Instance.totalStars);
    }
}

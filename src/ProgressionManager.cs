/*
 * Keeps each level's best star count. Initialize loads GameProgression as JSON from encrypted
 * prefs, or starts empty, and then sums totalStars. SaveLevelResult updates the entry, writes the
 * whole progression back at once and sums the stars again. SetScenarioToPlay records the level in
 * play, which the result popup reads. Initialize must run before any lookup or save, because
 * gameProgression is used without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ProgressionManager : MSingleton<ProgressionManager>
{

    public Scenario CurrentScenario { get; private set; }
    public int totalStars;

    public bool isInTutorial;
    public GameProgression gameProgression;
    private const string PROGRESSION_PREF = "PROGRESSION";

    public static bool wasLevelFinished = false;

    public void Initialize()
    {
        if (EncryptedPlayerPrefs.HasKey(PROGRESSION_PREF))
        {
            // A stored value of ERROR counts as damaged: the key is deleted and Initialize reruns,
            // which then takes the fresh-progression branch.
            if (EncryptedPlayerPrefs.GetString(PROGRESSION_PREF) == "ERROR")
            {
                Debug.LogError("Progression data damaged!");
                EncryptedPlayerPrefs.DeleteKey(PROGRESSION_PREF);
                Initialize();
                return;
            }
            else
            {
                gameProgression = JsonUtility.FromJson<GameProgression>(EncryptedPlayerPrefs.GetString(PROGRESSION_PREF));
                Debug.Log("Progression Loaded");
            }

        }
        else
        {
            gameProgression = new GameProgression();
            Debug.Log("Progression Created");
        }
        CalculateTotalStars();
    }


    public void SetScenarioToPlay(Scenario scenario)
    {
        // Only the exact ID "Tutorial" sets the tutorial flag.
        if (scenario.levelID == "Tutorial")
        {
            isInTutorial = true;
        }
        else
        {
            isInTutorial = false;
        }
        CurrentScenario = scenario;
    }

    public ScenarioSave GetScenarioSaveData(string levelID)
    {
        // SingleOrDefault returns null when the level has no save and throws if two saves share an
        // ID; SaveLevelResult keeps IDs unique by adding an entry only when none is found.
        return gameProgression.savedScenarios.SingleOrDefault(o => o.scenarioID == levelID);
    }

    public void SaveLevelResult(string levelID, int stars)
    {
        var savedScenario = GetScenarioSaveData(levelID);
        if (savedScenario == null)
        {
            gameProgression.savedScenarios.Add(new ScenarioSave(levelID, stars));
        }
        else
        {
            // Only a better result is kept: a saved 2 followed by a new 1 stays at 2, and the data
            // is written either way.
            if (savedScenario.collectedStars < stars)
            {
                savedScenario.collectedStars = stars;
            }
        }
        SaveCurrentProgression();

        CalculateTotalStars();
    }


    private void SaveCurrentProgression()
    {
        string save = JsonUtility.ToJson(gameProgression);
        EncryptedPlayerPrefs.SetString(PROGRESSION_PREF, save);
    }

    private void CalculateTotalStars()
    {
        // The total is rebuilt from scratch, so it always equals the sum of the saved best counts.
        totalStars = 0;
        foreach (var item in gameProgression.savedScenarios)
        {
            totalStars += item.collectedStars;
        }
    }
}

[Serializable]
public class GameProgression
{

    public List<ScenarioSave> savedScenarios = new List<ScenarioSave>();
}

[Serializable]
public class ScenarioSave
{
    public string scenarioID;
    public int collectedStars;

    public ScenarioSave(string scenarioID, int collectedStars)
    {
        this.scenarioID = scenarioID;
        this.collectedStars = collectedStars;
    }
}

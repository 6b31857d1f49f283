/*
 * Holds the session's key and diamond counts and a countdown value, and updates the gameplay panel
 * labels whenever one changes. Keys are added on collection and spent by UseKey.
 */
using System;
using UnityEngine;

public class SesionStats : MSingleton<SesionStats>
{
    public int Keys { get; protected set; }
    public int Diamonds { get; protected set; }

    public int TimeBonus { get; protected set; }

    public override void Awake()
    {
        // The resource prefab is loaded before base.Awake and before the ProgressionManager lookup
        // below.
        if (MSingleton<GameData>.Instance == null)
        {
            Instantiate(Resources.Load("PresistandData"), Vector3.zero, Quaternion.identity);
        }

        base.Awake();

        // Without a current scenario, the countdown starts at 60.
        if (MSingleton<ProgressionManager>.Instance.CurrentScenario != null)
        {
            TimeBonus = MSingleton<ProgressionManager>.Instance.CurrentScenario.timeLimit;
        }
        else
        {
            TimeBonus = 60;
        }
    }

    public bool UseKey()
    {
        if (Keys > 0)
        {
            Keys--;
            UIGamePlayManager.Instance.gameplayPanel.UpdateKeyLabel(Keys);
            return true;
        }

        return false;
    }

    public void OnItemCollected(CollectableItemType type)
    {
        switch (type)
        {
            case CollectableItemType.blue_diamond:
                Diamonds++;
                UIGamePlayManager.Instance.gameplayPanel.UpdateDiamondLabel(Diamonds);
                break;
            case CollectableItemType.item_key:
                Keys++;
                UIGamePlayManager.Instance.gameplayPanel.UpdateKeyLabel(Keys, true);
                break;
            default:
                // Only diamonds and keys are counted; any other type throws.
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    public void OnEnemyKilled()
    {
    }

    public void DecraseTime()
    {
        TimeBonus--;
        // Clamped at zero: from 1 it becomes 0, and from 0 it would reach -1 and is set back to 0.
        if (TimeBonus <= 0)
        {
            TimeBonus = 0;
        }

        UIGamePlayManager.Instance.gameplayPanel.UpdateTimeLabel(TimeBonus);
    }

    public int GetCurrentTime()
    {
        return TimeBonus;
    }
}

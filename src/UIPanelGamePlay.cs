/*
 * Runs the gameplay HUD: key, diamond and time counters, the pause key, screen-blood flashes on
 * enemy kills, and flying icons for collected keys. A collected key spawns a CollectedIconFx, and
 * the key counter updates only when that icon's callback runs. Hiding the panel destroys icons
 * still in flight, so their callbacks still update the counter.
 */
using System.Collections.Generic;
using MUI;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelGamePlay : MView<UIGamePlayManagerType>
{
    public Text keyCounter;
    public Text diamondLabel;
    public Text timeLabel;
    public GameObject timeContainer;
    
    /// <summary>
    /// Guards the Escape key so one press pauses once; Show and OnShowed clear it when the panel
    /// returns.
    /// </summary>
    private bool isPaused;
    public GameObject iconPrefab;
    public Transform iconSpawnPoint;
    
    /// <summary>
    /// iconTargets, iconSprites and colectableIconAnimations are indexed by UiIconFxType, so each
    /// array must follow that enum's order.
    /// </summary>
    public Transform[] iconTargets;
    public Sprite[] iconSprites;
    public Animator[] colectableIconAnimations;
    
    public List<Animator> screenBlood = new List<Animator>();
    private List<CollectedIconFx> _currentIcons = new List<CollectedIconFx>();
    public override UIGamePlayManagerType Type => UIGamePlayManagerType.InGame;

    private void Start()
    {
        diamondLabel.text = "0";
        keyCounter.text = "0";
        // The timer is shown only for scenarios with a positive time limit.
        timeContainer.SetActive(MSingleton<ProgressionManager>.Instance.CurrentScenario.timeLimit > 0);
        GlobalEvents.OnEnemyKilled += CreateScreenBlood;
    }

    public override void Show()
    {
        isPaused = false;
        base.Show();
    }

    public override void OnShowed()
    {
        isPaused = false;
        base.OnShowed();
    }

    void Update()
    {
        // The timeScale check blocks pausing while time is frozen, such as during the tutorial's
        // first step.
        if (!isPaused && Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 1f)
        {
            isPaused = true;
            OnButtonPause();
        }
    }

    public override void OnHided()
    {
        ClearCurrentIconFx();
        base.OnHided();
    }

    private void OnDestroy()
    {
        GlobalEvents.OnEnemyKilled -= CreateScreenBlood;
    }

    private void CreateScreenBlood()
    {
        screenBlood[Random.Range(0, screenBlood.Count)].Play("Blood", 0, 0f);
    }

    public void UpdateKeyLabel(int currentAmount, bool added = false)
    {
        if (added)
        {
            // The amount is captured in the closure; for example, collecting a third key shows 3
            // once its icon is destroyed.
            CreateIconFx(() => { OnKeyIconDestroyed(currentAmount); }, UiIconFxType.Key);
        }
        else
        {
            OnKeyIconDestroyed(currentAmount);
        }
    }

    public void UpdateDiamondLabel(int currentAmount)
    {
        diamondLabel.text = currentAmount.ToString();
    }

    public void UpdateTimeLabel(int currentAmount)
    {
        timeLabel.text = currentAmount.ToString();
    }

    public void OnButtonPause()
    {
        GlobalEvents.OnGameStateChanged.Invoke(GameState.Pause);
    }

    private void CreateIconFx(System.Action onDestroyed, UiIconFxType type)
    {
        var instance = Instantiate(iconPrefab, iconSpawnPoint);
        instance.transform.SetParent(iconSpawnPoint);
        instance.transform.localPosition = Vector3.zero;
        // The icon starts at half scale; CollectedIconFx then shrinks it toward 0.09 as it flies.
        instance.transform.localScale = Vector3.one * 0.50f;
        
        var typeInt = (int)type;
        _currentIcons.Add(instance.GetComponent<CollectedIconFx>().Init(iconTargets[typeInt], onDestroyed, iconSprites[typeInt], type));
    }

    private void ClearCurrentIconFx()
    {
        foreach (CollectedIconFx currentIcon in _currentIcons)
        {
            // Icons that finished their flight have already destroyed themselves and test as null
            // here.
            if (currentIcon != null)
            {
                // DestroyIcon runs each pending callback, so counters catch up before the list is
                // cleared.
                currentIcon.DestroyIcon();
            }
        }
        
        _currentIcons.Clear();
    }

    private void OnKeyIconDestroyed(int currentKeyAmount)
    {
        colectableIconAnimations[(int)UiIconFxType.Key].Play("collected", 0, 0f);
        keyCounter.text = currentKeyAmount.ToString();
    }
}

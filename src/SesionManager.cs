/*
 * Runs the in-level session. Start resets the time scale, hides high-quality objects on
 * low-quality devices, fades the screen and reads the current scenario. OnGameStateChanged is
 * subscribed to the global event in Awake and removed in OnDestroy, and for each state it switches
 * UI panels, time scale, master volume, ambient sound and popups. A repeating invoke of
 * UpdateGameTimer counts the scenario's time limit down once per second and shows the game-over
 * popup when the time runs out. Game over and level finish send an analytics event with the level
 * name and show their popup after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Events;
using UnityEngine.Analytics;

/// <summary>
/// Controls game in-level startup, player lives and game countdown
/// </summary>
public class SesionManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so a state event raised before Start sees null and skips every
    /// scenario-dependent step.
    /// </summary>
    Scenario _currentScenario;
    /// <summary>
    /// Cleared only by Resume and TutorialResumeGame; Update reads it so Escape cannot pause again
    /// while paused.
    /// </summary>
    bool isInPauseMode;  // prevent triggers to pause game twice
	
	// Subscribe to game state changes
	void Awake()
	{
		// Subscribing in Awake puts the handler in place before any other object's Start can raise
		// a state change.
		GlobalEvents.OnGameStateChanged += OnGameStateChanged;
	}

    void Start()
    {
        // Time.timeScale persists across scene loads, so a level left paused or at game over would
        // otherwise start frozen.
        Time.timeScale = 1;
        SetQualitySettings();

		// The completion callback is empty, so nothing waits for the fade to finish.
		UIGamePlayManager.Instance.FadeOut(()=>{});

        _currentScenario = ProgressionManager.Instance.CurrentScenario;
    }

    /// <summary>
    /// Enables / disables 3d objects depending on quality settings
    /// </summary>
    private void SetQualitySettings()
    {
        // Only the Low profile disables anything. FindGameObjectsWithTag returns active objects
        // only, so HQ objects that are already inactive are left as they are.
        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.Low)
        {
            // Disable high quality objects
            GameObject[] hqObjects = GameObject.FindGameObjectsWithTag("HQ");
            foreach (GameObject hqObject in hqObjects)
            {
                hqObject.SetActive(false);
            }
        }
    }

    void OnGameStateChanged(GameState newState)
    {
        switch (newState)
        {
            // ------------------- init loaded level
            case GameState.Idle:
                Debug.LogError("ID:LE >>>>");
                break;

            // ------------------- init level and prepare UI
            case GameState.Init:
                SoundManager.Instance.PlayAmbient(Sfx_Ambient.Forest);

                if (_currentScenario != null)
                {
                    // Show in-game panel
                    if (_currentScenario.levelID != "Tutorial") 
                    {
                        // The tutorial level keeps its current panel; every other level shows the
                        // in-game panel. Without a scenario, Init only starts the ambient sound.
                        UIGamePlayManager.Instance.SwitchPanel(UIGamePlayManagerType.InGame);
                    }
                  
                    // Reset and start time-limit counter
                    if (_currentScenario.timeLimit > 0)
                    {
                        // Cancelling first stops a repeated Init from stacking a second timer that
                        // would tick twice per second. The first tick comes one second after Init.
                        CancelInvoke("UpdateGameTimer");
                        InvokeRepeating("UpdateGameTimer", 1, 1);
                    }

                }
                break;

            // ------------------- trigger game pause
            case GameState.Pause:
                UIGamePlayManager.Instance.SwitchPanel(UIGamePlayManagerType.Empty);
                isInPauseMode = true;
                SoundManager.Instance.PlaySingleSfx(Sfx_Single.pause);
                SoundManager.Instance.SetMasterVolume(0f);
                PopupManager.Instance.CreatePopup<Pause_Popup_Data>(PopupType.PausePopup, new Pause_Popup_Data());
                Time.timeScale = 0;
                // The timer is cancelled here and restarted by Resume.
                CancelInvoke("UpdateGameTimer");
                break;

            // ------------------- trigger game pause
            case GameState.TutorialPauseGame:
                // The tutorial pause freezes time without a popup, panel change, sound or timer
                // cancel. A running timer simply stops ticking while timeScale is 0, because
                // invokes run on scaled time, and it carries on after TutorialResumeGame.
                isInPauseMode = true;
                Time.timeScale = 0;
                break;

            // ------------------- trigger game resume
            case GameState.TutorialResumeGame:
                isInPauseMode = false;
                Time.timeScale = 1;
                break;

            // ------------------- trigger game resume
            case GameState.Resume:
                UIGamePlayManager.Instance.SwitchPanel(UIGamePlayManagerType.InGame);
                Time.timeScale = 1;
                SoundManager.Instance.SetMasterVolume(1f);
                isInPauseMode = false;

                // Resume time limit timer
                if (_currentScenario != null && _currentScenario.timeLimit > 0)
                {
                    CancelInvoke("UpdateGameTimer");
                    // As at Init, the first tick comes one second after resume.
                    InvokeRepeating("UpdateGameTimer", 1, 1);
                }
                break;

            // ------------------- level game over screen
            case GameState.GameOver:
                UIGamePlayManager.Instance.SwitchPanel(UIGamePlayManagerType.Empty);
                // Update checks the same flag, so clearing it also stops Escape from pausing after
                // game over.
                SwipeDetector.inputEnabled = false;
                // The popup comes from GameoverDelayed one second later; the remaining steps below
                // run at once.
                StartCoroutine("GameoverDelayed");
                SoundManager.Instance.StopCurrentAmbient();
                CancelInvoke("UpdateGameTimer");
                // wasLevelFinished is a static field on ProgressionManager, so the result outlives
                // the scene change to the menu.
                ProgressionManager.wasLevelFinished = false;

                // Send analytics event
                if (_currentScenario != null)
                {
                    // The analytics event carries only the level name.
                    UnityEngine.Analytics.Analytics.CustomEvent("gameOver", new Dictionary<string, object>
                                                                        {
                                                                            { "level", _currentScenario.levelName},
                                                                        });
                }
                break;
            case GameState.GoToMenu:
                SoundManager.Instance.StopCurrentAmbient(); 
                LoadMainMaenuWithFade();
                ProgressionManager.wasLevelFinished = false;
                break;
            case GameState.Finished:
                ProgressionManager.wasLevelFinished = true;
                SoundManager.Instance.StopCurrentAmbient();
                SwipeDetector.inputEnabled = false;
                // LevelFinishDelayed shows the result popup after 0.5 seconds. The finished state
                // does not change timeScale.
                StartCoroutine("LevelFinishDelayed");
                CancelInvoke("UpdateGameTimer");

                // Send analytics event
                if (_currentScenario != null)
                {
                    UnityEngine.Analytics.Analytics.CustomEvent("levelDone", new Dictionary<string, object>
                    {
                        { "level", _currentScenario.levelName},
                    });
                }
                break;
            default:
                break;
        }
    }

    void UpdateGameTimer()
    {
        // The zero check comes before the decrement, so the tick that brings the time to zero does
        // not end the game; the following tick does.
        if (SesionStats.Instance.GetCurrentTime() == 0)
        {
            CancelInvoke("UpdateGameTimer");
            // This time-out path does not raise GameState.GameOver, so it sends no gameOver
            // analytics event and does not stop the ambient sound. Input is disabled, so Escape
            // cannot pause the ended game.
            SwipeDetector.inputEnabled = false;
            Time.timeScale = 0;
            PopupManager.Instance.CreatePopup<GameOver_Popup_Data>(PopupType.GameOver, new GameOver_Popup_Data(LoadMainMaenuWithFade));
        }
        else
        {
            SesionStats.Instance.DecraseTime();
        }
    }

    void LoadMainMaenuWithFade()
    {
		// The menu scene loads only once FadeIn invokes its callback.
		UIGamePlayManager.Instance.FadeIn(()=>{MSceneManager.LoadScene("Menu");});

    }

    private IEnumerator GameoverDelayed()
    {
        Debug.LogError("GameoverDelayed");
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.GameOver);
        yield return new WaitForSeconds(1);   
        // Time is frozen only after the wait, because WaitForSeconds runs on scaled time and would
        // never finish if timeScale were already 0.
        Time.timeScale = 0;
        Debug.LogError("GameoverDelayed 2");
        PopupManager.Instance.CreatePopup<GameOver_Popup_Data>(PopupType.GameOver, new GameOver_Popup_Data(LoadMainMaenuWithFade));
    }

    protected void ReplyCurrentLevel()
    {
    }

    private IEnumerator LevelFinishDelayed()
    {
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.PortalIn);
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.LevelDoneMelody);
        yield return new WaitForSeconds(0.5f);             
		// Unlike game over, the result popup is shown without freezing time.
		PopupManager.Instance.CreatePopup<Result_Popup_Data>(PopupType.ResultPopup, new Result_Popup_Data(LoadMainMaenuWithFade));
    }

    void OnDestroy()
    {
        // GlobalEvents.OnGameStateChanged is static, so unsubscribing keeps it from calling this
        // manager after it is destroyed.
        GlobalEvents.OnGameStateChanged -= OnGameStateChanged;
    }

    void Update()
    {
        // Send ESC button to pause game
        if (!isInPauseMode && SwipeDetector.inputEnabled && Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is honoured only when the game is not paused and swipe input is on, so it
            // does nothing after game over or level finish.
            SoundManager.Instance.PlaySingleSfx(Sfx_Single.Tap);
            GlobalEvents.OnGameStateChanged(GameState.Pause);
            isInPauseMode = true;
        }
    }
}

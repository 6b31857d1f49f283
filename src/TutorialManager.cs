/*
 * Drives the in-game tutorial from GlobalEvents.OnTutorialStep. Each step locks all input, pauses
 * play and shows a dialog. The dialog callback then unlocks the single swipe direction the step
 * teaches and subscribes OnTutorialStepDone to it. It also shows an animated hint. When the player
 * makes that swipe, OnTutorialStepDone removes the listeners and popups and resumes play for the
 * step saved in _lastStep. The first step freezes time instead, and its dialog callback restores
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// The animated hint popup for the current step; it is hidden on the next step or on
    /// completion.
    /// </summary>
    private BasePopup _currentTutorialPopup;
    /// <summary>
    /// The dialog popup kept by the step's callback so it can be hidden when the swipe is made.
    /// </summary>
    private BasePopup _currentDialogPopup;
    /// <summary>
    /// OnTutorialStepDone reads this to know which step the swipe completed.
    /// </summary>
    private E_TutorialStep _lastStep;
        
    private void Start()
    {
        GlobalEvents.OnTutorialStep += OnNewTutorialStep;
    }

    private void OnDestroy()
    {
        GlobalEvents.OnTutorialStep -= OnNewTutorialStep;
        // Removes any swipe handlers still attached so the singleton does not call back into a
        // destroyed manager.
        DetachAllInputListners();
    }


    private IEnumerator InitFirstStep()
    {
        // Realtime wait, because stepA sets Time.timeScale to 0 and a scaled wait would never end.
        yield return new WaitForSecondsRealtime(2f);
        MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog, new Dialog_Popup_Data(
            new List<string>()
            {
                Language.Get("_TUT_STEP_A_01"),
                Language.Get("_TUT_STEP_A_02"),
                string.Empty
            },
            basePopup =>
            {
                // This callback is the only place that undoes the freeze from stepA.
                basePopup.HidePopup();
                Time.timeScale = 1f;
            }));
    }
    
    private void OnNewTutorialStep(E_TutorialStep step)
    {
        _lastStep = step;

        // Clears a hint left from an earlier step before the new step shows its own.
        if (_currentTutorialPopup != null)
        {
            _currentTutorialPopup.HidePopup();
            _currentTutorialPopup = null;
        }

        switch (step)
        {
            case E_TutorialStep.stepA: 
                // The coroutine runs up to its first yield here, and its realtime wait is
                // unaffected by the time freeze on the next line.
                StartCoroutine("InitFirstStep");
                Time.timeScale = 0f;
                // Nothing is unlocked for this step, so no swipe can trigger OnTutorialStepDone
                // during it.
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                break;

            case E_TutorialStep.stepJump1:
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                // Pauses gameplay through the game-state event rather than timeScale, so UI and
                // realtime waits keep working.
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialPauseGame);
                MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog,
                    new Dialog_Popup_Data(new List<string>()
                    {
                        Language.Get("_TUT_STEP_B_01"),
                        Language.Get("_TUT_STEP_B_02"),
                        Language.Get("_TUT_STEP_B_03")
                    }, basePopup =>
                    {
                        // The dialog is kept rather than hidden, so it stays up beside the hint
                        // until the swipe.
                        _currentDialogPopup = basePopup;

                        // Only swipe-up is unlocked, so the player can continue only by making the
                        // taught gesture.
                        MSingleton<SwipeDetector>.Instance.lockSwipeUp = false;
                        // Each subscription is removed in DetachAllInputListners before the next
                        // step can add another.
                        MSingleton<SwipeDetector>.Instance.onSwipeUp += OnTutorialStepDone;
                        _currentTutorialPopup = MSingleton<PopupManager>.Instance.CreatePopup<TutorialPopupData>(
                            PopupType.TutorialPopup,
                            new TutorialPopupData("Jump", TutorialPopupAnimation.SwipeUp));
                    }));
                break;

            case E_TutorialStep.stepJump2:
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialPauseGame);
                MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog,
                    new Dialog_Popup_Data(new List<string>()
                    {
                        Language.Get("_TUT_STEP_C_01"),
                    }, basePopup =>
                    {
                        _currentDialogPopup = basePopup;

                        MSingleton<SwipeDetector>.Instance.lockSwipeUp = false;
                        MSingleton<SwipeDetector>.Instance.onSwipeUp += OnTutorialStepDone;
                        _currentTutorialPopup = MSingleton<PopupManager>.Instance.CreatePopup<TutorialPopupData>(
                            PopupType.TutorialPopup,
                            new TutorialPopupData("Jump", TutorialPopupAnimation.SwipeUp));
                    }));
                break;

            case E_TutorialStep.stepChangeDirection:
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialPauseGame);
                MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog,
                    new Dialog_Popup_Data(new List<string>()
                    {
                        Language.Get("_TUT_STEP_D_01")
                    }, basePopup =>
                    {
                        _currentDialogPopup = basePopup;
                        
                        MSingleton<SwipeDetector>.Instance.lockSwipeLeft = false;
                        // Change-direction and attack steps both wait on swipe-left.
                        MSingleton<SwipeDetector>.Instance.onSwipeLeft += OnTutorialStepDone;
                        _currentTutorialPopup = MSingleton<PopupManager>.Instance.CreatePopup<TutorialPopupData>
                        (
                            PopupType.TutorialPopup, 
                            new TutorialPopupData("Change direction", TutorialPopupAnimation.SwipeLeft)
                        );
                    }));
                break;
            
            case E_TutorialStep.stepAttack:
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialPauseGame);
                MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog,
                    new Dialog_Popup_Data(new List<string>()
                    {
                        Language.Get("_TUT_STEP_E_01"),
                    }, basePopup =>
                    {
                        _currentDialogPopup = basePopup;
                        // The same swipe-left gesture completes this step, under a different hint
                        // label.
                        MSingleton<SwipeDetector>.Instance.lockSwipeLeft = false;
                        MSingleton<SwipeDetector>.Instance.onSwipeLeft += OnTutorialStepDone;
                        _currentTutorialPopup = MSingleton<PopupManager>.Instance.CreatePopup<TutorialPopupData>
                        (
                            PopupType.TutorialPopup, 
                            new TutorialPopupData("Attack", TutorialPopupAnimation.SwipeLeft)
                        );
                    }));
                break;
            
            case E_TutorialStep.stepJump3:
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialPauseGame);
                MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog,
                    new Dialog_Popup_Data(new List<string>()
                    {
                        Language.Get("_TUT_STEP_F_01"),
                    }, basePopup =>
                    {
                        _currentDialogPopup = basePopup;

                        MSingleton<SwipeDetector>.Instance.lockSwipeUp = false;
                        MSingleton<SwipeDetector>.Instance.onSwipeUp += OnTutorialStepDone;
                        _currentTutorialPopup = MSingleton<PopupManager>.Instance.CreatePopup<TutorialPopupData>(
                            PopupType.TutorialPopup,
                            new TutorialPopupData("Jump", TutorialPopupAnimation.SwipeUp));
                    }));
                break;
            
            case E_TutorialStep.stepJump4:
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialPauseGame);
                MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog,
                    new Dialog_Popup_Data(new List<string>()
                    {
                        Language.Get("_TUT_STEP_G_01"),
                        Language.Get("_TUT_STEP_G_02"),
                    }, basePopup =>
                    {
                        _currentDialogPopup = basePopup;

                        MSingleton<SwipeDetector>.Instance.lockSwipeUp = false;
                        MSingleton<SwipeDetector>.Instance.onSwipeUp += OnTutorialStepDone;
                        // The last step uses the same swipe-up gesture, labeled as a double jump.
                        _currentTutorialPopup = MSingleton<PopupManager>.Instance.CreatePopup<TutorialPopupData>(
                            PopupType.TutorialPopup,
                            new TutorialPopupData("Double jump", TutorialPopupAnimation.SwipeUp));
                    }));
                break;
        }
    }
    
    private void OnTutorialStepDone()
    {
        // Listeners are removed first so further swipes cannot run this handler again for the same
        // step.
        DetachAllInputListners();


        if (_currentTutorialPopup != null)
        {
            _currentTutorialPopup.HidePopup();
            _currentTutorialPopup = null;
        }

        if (_currentDialogPopup != null)
        {
            _currentDialogPopup.HidePopup();
            _currentDialogPopup = null;
        }



        switch (_lastStep)
        {
            // stepA never subscribes a swipe, so nothing is resumed here.
            case E_TutorialStep.stepA: 
                break;

            case E_TutorialStep.stepJump1:
                // Each swipe step resumes play, then locks all input again, which also re-locks
                // the direction unlocked for the step.
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialResumeGame);
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                break;
            
            case E_TutorialStep.stepJump2:
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialResumeGame);
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                break;
            
            case E_TutorialStep.stepChangeDirection:
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialResumeGame);
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                break;
            
            case E_TutorialStep.stepAttack:
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialResumeGame);
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                break;
            
            case E_TutorialStep.stepJump3:
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialResumeGame);
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                break;
            
            case E_TutorialStep.stepJump4:
                GlobalEvents.OnGameStateChanged.Invoke(GameState.TutorialResumeGame);
                MSingleton<SwipeDetector>.Instance.LockAllInput();
                Debug.Log("Tutorial Done");
                break;
        }
    }

    private void DetachAllInputListners()
    {
        // The instance is checked because it may already be gone when this runs from OnDestroy
        // during scene teardown.
        if (MSingleton<SwipeDetector>.Instance)
        {
            // All five events are cleared whatever the step used; removing a handler that was
            // never added does nothing.
            MSingleton<SwipeDetector>.Instance.onSwipeLeft -= OnTutorialStepDone;
            MSingleton<SwipeDetector>.Instance.onSwipeDown -= OnTutorialStepDone;
            MSingleton<SwipeDetector>.Instance.onSwipeRight -= OnTutorialStepDone;
            MSingleton<SwipeDetector>.Instance.onSwipeUp -= OnTutorialStepDone;
            MSingleton<SwipeDetector>.Instance.onTap -= OnTutorialStepDone;
        }
    }
}

/*
 * Shows a list of dialog lines one at a time in a popup, cross-fading the text for each line and
 * moving on when tapped. Init stores the lines and the final callback, sets the index to -1 and
 * calls SetNext, which starts the Animate coroutine. Animate fades the text group out, puts the
 * new line into both labels, fades it back in and ends in OnTextAnimationDone. The status field is
 * shared by these methods and OnClick, and it decides whether a tap skips the fade, shows the next
 * line or is ignored after the last line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PribeNex;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Popup : BasePopup
{
    private List<string> _dialog = new List<string>();
    private int _currentIndex;
    private string _currentLine = string.Empty;
    public CanvasGroup textCanvasGroup;

    private Action<BasePopup> _onFinalDialog;
	public Text scalerLabel;
	public Text mainLabel;
	public GameObject nextStepIcon;

    public DialogPopupStatus status;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
	    MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.TooltipShow);
        Dialog_Popup_Data data = initData as Dialog_Popup_Data;
        _dialog = data.dialog;
        _onFinalDialog = data.onFinalDialog;
        // Starting at -1 lets the first SetNext increment to index 0.
        _currentIndex = -1;
        SetNext();
	  

        base.Init(initData, popupManager);
    }

    public void OnClick()
    {
        switch (status)
        {
            case DialogPopupStatus.Animating:
                MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Wrong);
                // A tap during a fade finishes the line at once, because OnTextAnimationDone stops
                // the coroutine and shows the full text.
                OnTextAnimationDone();
                break;
            case DialogPopupStatus.WaitingForTap:
                MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Wrong);
                SetNext();
                break;
            case DialogPopupStatus.InFinalDialog:
                // Once the last line is fully shown, taps do nothing here.
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void SetNext()
    {
        _currentIndex++;
        // This is reached when SetNext runs after the last line, or from Init with an empty list.
        // It logs an error, keeps the current line and ends with status WaitingForTap, because the
        // index is then Count and not Count - 1.
        if (_currentIndex == _dialog.Count)
        {
            Debug.LogError("Something went wrong !");
            OnTextAnimationDone();
            return;
        }
        status = DialogPopupStatus.Animating;
        _currentLine = _dialog[_currentIndex];

        // Stopping the coroutines first means a fade still running for an earlier line cannot
        // overwrite the new one.
        StopAllCoroutines();
        StartCoroutine(Animate());
    }

    private IEnumerator Animate()
    {
        // On the first line the scaler label is still empty, so it gets the text before the
        // fade-out starts.
        if (string.IsNullOrEmpty(scalerLabel.text))
        {
            scalerLabel.text = _currentLine;
        }

        // Each half of the cross-fade lasts 0.2 s of unscaled time, so it still runs when
        // Time.timeScale is 0. That gives about 0.4 s per line.
        var animationTime = 0.2f;
        var elapsedTime = 0f;
        // Fading from the current alpha rather than 1 keeps the fade smooth when a new line starts
        // while the group is partly faded.
        var startAlpha = textCanvasGroup.alpha;

        while (elapsedTime < animationTime)
        {
            textCanvasGroup.alpha = Mathf.Lerp(startAlpha, 0, elapsedTime / animationTime);
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }

        // The loop exits on the last frame before 0.2 s, so the alpha is set exactly to the end
        // value here.
        textCanvasGroup.alpha = 0;

        mainLabel.text = _currentLine;
        scalerLabel.text = _currentLine;

        elapsedTime = 0;

        while (elapsedTime < animationTime)
        {
            textCanvasGroup.alpha = Mathf.Lerp(0, 1f, elapsedTime / animationTime);
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }

        textCanvasGroup.alpha = 1;

        OnTextAnimationDone();
    }


    private void OnTextAnimationDone()
    {
        // Writing both labels and full alpha makes a skipped fade end in the same state as a
        // finished one.
        scalerLabel.text = _currentLine;
        mainLabel.text = _currentLine;
        textCanvasGroup.alpha = 1;

        // When a tap leads here, this cancels the Animate coroutine that is still running.
        StopAllCoroutines();

        // Example: with three lines, index 2 is the last one, so status becomes InFinalDialog and
        // the callback receives this popup. Index 0 or 1 waits for a tap instead.
        if (_currentIndex == _dialog.Count - 1)
        {
            status = DialogPopupStatus.InFinalDialog;
            _onFinalDialog(this);
        }
        else
        {
            status = DialogPopupStatus.WaitingForTap;
        }
    }
    
}

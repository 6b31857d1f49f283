/*
 * Pause menu that resumes play or returns to the menu. It does this by passing a
 * GlobalEvents.OnGameStateChanged call as the HidePopup action. Unlike the other popups, it has no
 * Escape handling.
 */
using System;
using PribeNex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing.Security;


public class Pause_Popup : BasePopup
{

    public override void Init<T>(T initData, PopupManager popupManager)
    {
       
	    MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);

        base.Init(initData, popupManager);
    }

    public void OnButtonPlay()
    {
        // Invoked directly; once GameData has run, the no-op handler from GlobalEvents.Initialize
        // keeps the delegate non-null.
        HidePopup(() => { GlobalEvents.OnGameStateChanged(GameState.Resume); });
    }

    public void OnButtonCancelGame()
    {
        HidePopup(() => { GlobalEvents.OnGameStateChanged(GameState.GoToMenu); });
    }

    public override void HidePopup(Action finaly)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
        base.HidePopup(finaly);
    }
}

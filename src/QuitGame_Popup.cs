/*
 * Confirmation popup for quitting. Cancel or Escape only hides it, while the quit button hides it
 * with Application.Quit as the action. isHiding, set in HidePopup, stops Escape from closing it
 * twice.
 */
using System;
using PribeNex;
using UnityEngine;

public class QuitGame_Popup : BasePopup
{
	private bool isHiding;

	public override void Init<T>(T initData, PopupManager popupManager)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
		base.Init(initData, popupManager);
	}

	private void Update()
	{
		if (!isHiding && Input.GetKeyDown(KeyCode.Escape))
		{
			isHiding = true;
			OnButtonClose();
		}
	}


	public void OnButtonClose()
	{
		HidePopup(null);
	}

	public void OnButtonQuitGame()
	{
		// Application.Quit is passed as a method group that matches Action.
		HidePopup(Application.Quit);
	}

	public override void HidePopup(Action finaly)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
		isHiding = true;
		base.HidePopup(finaly);
	}
}

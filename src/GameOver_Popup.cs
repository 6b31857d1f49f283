/*
 * Game-over popup that plays sounds on show and hide and hands the callback from
 * GameOver_Popup_Data to HidePopup. Closing by button or by Escape both go through HidePopup,
 * which sets isHiding so Update ignores any further Escape presses.
 */
using System;
using PribeNex;
using UnityEngine;
using UnityEngine.UI;

public class GameOver_Popup : BasePopup
{
	private Action _onDone;
	public bool isHiding;


	public override void Init<T>(T initData, PopupManager popupManager)
	{
		Debug.LogError("Init game over popup");
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
		base.Init(initData, popupManager);
		GameOver_Popup_Data data = initData as GameOver_Popup_Data;
		_onDone = data.callback;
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
		// Passes the stored callback on to the base HidePopup as its action.
		HidePopup(_onDone);
	}

	public override void HidePopup(Action finaly)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
		// Setting the flag here as well means a button close also blocks the Escape path.
		isHiding = true;
		base.HidePopup(finaly);
	}
}

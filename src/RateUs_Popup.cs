/*
 * Asks the player to rate the game. Rating sets a "Rated" flag and opens the store page for the
 * platform, while the later button or Escape only hides the popup. HidePopup sets isHiding so
 * Escape acts once.
 */
using System;
using PribeNex;
using UnityEngine;

public class RateUs_Popup : BasePopup
{
	
	public bool isHiding;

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
			OnButtonLater();
		}
	}


	public void OnButtonRate()
	{
		// Stored in plain PlayerPrefs, not EncryptedPlayerPrefs, and set before the store page
		// opens.
		PlayerPrefs.SetInt("Rated", 1);
		// Every platform other than Android opens the App Store link.
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL(GameData.PLAYSTORE_URL);
		}
		else
		{
			Application.OpenURL(GameData.APPSTORE_URL);
		}
		HidePopup(null);
	}

	public void OnButtonLater()
	{
	
		HidePopup(null);
	}

	public override void HidePopup(Action finaly)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
		isHiding = true;
		base.HidePopup(finaly);
	}
}

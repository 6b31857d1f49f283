/*
 * Lists other games from the cross-promotion manager as buttons, using the store link for the
 * current platform. Init creates one button per entry under the container. Closing by button or by
 * Escape goes through HidePopup, which plays the hide sound and sets isHiding so Escape cannot
 * trigger the close twice.
 */
using System;
using PribeNex;
using UnityEngine;
using UnityEngine.Purchasing;
using Application = UnityEngine.Application;

public class MoreGamesPopup : BasePopup
{
	public UI_MoreGamesButton moreGamesBtnPrefab;
	public Transform moreGamesContainer;
	public bool isHiding;

	public override void Init<T>(T initData, PopupManager popupManager)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
		base.Init(initData, popupManager);


		var list = MSingleton<CrossPromotionManager>.Instance.GetListOfAvailableGames(true);
		
		foreach (var moreGamesEntry in list)
		{
			// Android gets the Play Store URL, and every other platform gets the iOS one.
			var url = Application.platform == RuntimePlatform.Android ? moreGamesEntry.playstoreUrl : moreGamesEntry.iosUrl;
			var emptyButton = Instantiate(moreGamesBtnPrefab, moreGamesContainer);
			emptyButton.Init(moreGamesEntry.gameBanner, url, moreGamesEntry.name);
		}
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
		// No follow-up action is passed to HidePopup.
		HidePopup(null);
	}

	public override void HidePopup(Action finaly)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
		isHiding = true;
		base.HidePopup(finaly);
	}
}

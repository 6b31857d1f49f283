/*
 * Popup for running out of energy that shows the refill timer from MTimer and offers either a
 * rewarded video for one life or the unlimited popup. Init subscribes to MTimer.onTimerUpdated,
 * and the close paths here all call HidePopup, which removes that subscription. Watching an ad
 * shows a waiting popup until AdsManager reports the result. A life is added on success, and the
 * popup closes either way.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using PribeNex;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class NoEnergy_Popup : BasePopup
{
	private Action _destroyWaitingPopup;

	public GameObject watchAdBtn;
	public Text timerLabel;

	private bool isHiding;


	public override void Init<T>(T initData, PopupManager popupManager)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
		base.Init(initData, popupManager);
		// Below the maximum, the ad button appears only when a rewarded video is available. At
		// full lives it is hidden and the label shows 00:00, since MTimer sends an empty string in
		// that state.
		if (MSingleton<MTimer>.Instance.currentLives < MTimer.MAX_LIVES)
		{
			watchAdBtn.SetActive(MSingleton<AdsManager>.Instance.HasRewardedVideo());
		}
		else
		{
			watchAdBtn.SetActive(false);
			timerLabel.text = "00:00";
		}
		// Until the next tick arrives, the label keeps whatever text it already had.
		MSingleton<MTimer>.Instance.onTimerUpdated += OnTimerUpdated;
	}

	private void Update()
	{
		if (!isHiding && Input.GetKeyDown(KeyCode.Escape))
		{
			isHiding = true;
			OnButtonClose();
		}
	}


	public override void HidePopup(Action finaly)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
		MSingleton<MTimer>.Instance.onTimerUpdated -= OnTimerUpdated;
		isHiding = true;
		base.HidePopup(finaly);
	}

	private void OnTimerUpdated(string time)
	{
		timerLabel.text = time;
	}


	public void OnButtonClose()
	{
		HidePopup(null);
	}

	public void OnButtonWatchAd()
	{
		CreateNewWaitingPopup();
		MSingleton<AdsManager>.Instance.ShowRewardedVideo(OnRewardedWideoWatched);
	}

	/// <summary>
	/// Runs for both outcomes, so the waiting popup is removed and this popup closes even when the
	/// video failed.
	/// </summary>
	private void OnRewardedWideoWatched(bool success)
	{
		DestroyCurrentWaitingPopup();
		if (success)
		{
			MSingleton<MTimer>.Instance.AddLive();
			Analytics.CustomEvent("RewardedVideoWatch");
		}

		HidePopup(null);
	}

	public void OnButtonUnlockPremium()
	{
		// Creating the unlimited popup is passed as the action for HidePopup.
		HidePopup(() => { MSingleton<PopupManager>.Instance.CreatePopup<Unlimited_Popup_Data>(PopupType.Unlimited, new Unlimited_Popup_Data()); });
	}

	private void CreateNewWaitingPopup()
	{
		// Any earlier waiting popup is closed first, so only one handle is kept.
		DestroyCurrentWaitingPopup();
		_destroyWaitingPopup = MSingleton<PopupManager>.Instance.CreateWaitingPopup(Language.Get("_LOADING"),true);
	}

	private void DestroyCurrentWaitingPopup()
	{
		// The handle is cleared after use, so a second call does nothing.
		if (_destroyWaitingPopup != null)
		{
			_destroyWaitingPopup();
			_destroyWaitingPopup = null;
		}
	}
}

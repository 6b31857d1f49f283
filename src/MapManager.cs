/*
 * Runs the level map scene together with the UiMenuManager on the same object. Start resets volume
 * and time scale. When the player returns from a scenario, Start either asks for a rating or tries
 * an interstitial for non-pro players. PlayLevel checks free access or spends a life, then saves
 * the map scroll. FakeLoadingScreen then shows a waiting popup before fading into the level's
 * scene. Pressing Escape with no popups open offers to quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MapManager : MSingleton<MapManager> {
	Action _destroyWaitingPopup;
	UiMenuManager _uiManager;

	public UiPanelLevelList _campaignScroll;

	bool _isQuitPopupVisible = false;

	Action _destroyPreLevelLoadingScreen;


	#region Lifecycle

	public override void Awake() {
		base.Awake();
		_uiManager = GetComponent<UiMenuManager>();
	}

	void Start() {
		AudioListener.volume = 1f;
		Time.timeScale = 1;

    MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.ZoomIn);

		if (MSingleton<ProgressionManager>.Instance.CurrentScenario != null)
		{
			int i = MSingleton<GameData>.Instance.scenarios.GetScenarioIndex(MSingleton<ProgressionManager>.Instance.CurrentScenario);
			if (i > -1)
			{
				// A rating prompt needs index 10, 20, 30 and so on, no saved Rated key, and a
				// finished level. For example, index 20 qualifies, but 15 does not and falls
				// through to the ad check.
				if (i > 9 && i % 10 == 0 && !PlayerPrefs.HasKey("Rated") && ProgressionManager.wasLevelFinished)
				{
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						IosRate.RateRequest();
					}
					else
					{
						PopupData[] datas = { new RateUsPopupData() };
						MSingleton<PopupManager>.Instance.CreatePopup<RateUsPopupData>(PopupType.RateUs, datas);
					}
				}
				else if (i >= 2 && GameData.IS_PRO == 0)
				{
					 MSingleton<PribeNex.AdsManager>.Instance.TryToShowInterstitial(Language.Get("_LOADING"));
				}
			}
		}
	}


	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && MSingleton<PopupManager>.Instance.currentPopups == 0) {
			PopupData[] datas = { new QuitGame_Popup_Data() };
			MSingleton<PopupManager>.Instance.CreatePopup<QuitGame_Popup_Data>(PopupType.QuitPopup, datas);
		}
	}

	#endregion Lifecycle





	public void LoadLevelWithFade(string sceneName) {
		_uiManager.fade.FadeIn(() => {MSceneManager.LoadScene(sceneName);});
	}

	IEnumerator FakeLoadingScreen(string sceneNeme) {
		if (_destroyPreLevelLoadingScreen != null) {
			_destroyPreLevelLoadingScreen();
		}

		_destroyPreLevelLoadingScreen = MSingleton<PopupManager>.Instance.CreateWaitingPopup(Language.Get("_LOADING"), false);
		// Real time is used, so a zero or reduced time scale cannot stall the wait.
		yield return new WaitForSecondsRealtime(2f);

		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.ZoomOut);

		_destroyPreLevelLoadingScreen();
		LoadLevelWithFade(sceneNeme);
	}

	public void PlayLevel(Scenario scenario) {

		string levelID = scenario.levelID;

		// Pro players and the levels Tutorial, 1, 2 and 3 play free. Because of short-circuiting,
		// UseLive runs only when none of those hold, so a life is never spent on them.
		if (GameData.IS_PRO == 1 || levelID == "Tutorial" || levelID == "1" || levelID == "2" || levelID == "3" || MSingleton<MTimer>.Instance.UseLive()) {

			MSingleton<ProgressionManager>.Instance.SetScenarioToPlay(scenario);
			_campaignScroll.SaveCurrentScrollPosition();
			StartCoroutine("FakeLoadingScreen", scenario.levelID);
		} else {
			PopupData[] datas = { new NoEnergy_Popup_Data() };
			MSingleton<PopupManager>.Instance.CreatePopup<NoEnergy_Popup_Data>(PopupType.NoEnergy, datas);
		}

	}

}

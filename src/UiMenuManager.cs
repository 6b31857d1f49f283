/*
 * Menu HUD controller. After the fade-out it opens the default panel and shows total stars and
 * lives out of 5, keeping them current through MTimer events. Pro status hides the energy counter
 * and shop, either at start or when GameData raises its change event. Each button handler opens
 * one popup through PopupManager, and OnDestroy removes the three subscriptions added in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiMenuManager : MUI.MController<UiMenuManagerType> {

	public FadeScreenController fade;
	public Fx_SkyController FxSkyController;

	public Text starLabel;
	public Text energyAmount;
	public Text energTimer;

	public GameObject energyContainer;
	public GameObject shopButton;

	void Start() {
		// The default panel opens only once the fade-out completes, inside its callback.
		fade.FadeOut(() => {
			SwitchPanel(defaultPanel);
		});

		starLabel.text = MSingleton<ProgressionManager>.Instance.totalStars.ToString();
		// The timer text stays blank until the first onTimerUpdated event arrives.
		energTimer.text = string.Empty;
		// The maximum is MTimer.MAX_LIVES, here and in OnLiveArrived, so 3 lives shows "3/5".
		energyAmount.text = MSingleton<MTimer>.Instance.currentLives + "/" + MTimer.MAX_LIVES;

		// These handlers reference this object's labels, so OnDestroy must remove them.
		MSingleton<MTimer>.Instance.onLiveAdded += OnLiveArrived;
		MSingleton<MTimer>.Instance.onTimerUpdated += OnLiveTimerUpdated;

		if (GameData.IS_PRO == 1) {
			energyContainer.SetActive(false);
			shopButton.SetActive(false);
		} else {
			energyContainer.SetActive(true);
			shopButton.SetActive(true);
		}

		MSingleton<GameData>.Instance.onProStatusChanged += OnProVersionActivated;
	}

	public void OnButtonShowTestAd() {
		MSingleton<PribeNex.AdsManager>.Instance.TryToShowInterstitial("TEST");
	}

	void OnProVersionActivated() {
		energyContainer.SetActive(false);
		shopButton.SetActive(false);
	}

	void OnLiveTimerUpdated(string timeText) {
		energTimer.text = timeText;
	}

	void OnLiveArrived(int currentLives) {
		energyAmount.text = currentLives + "/" + MTimer.MAX_LIVES;
	}

	public override void SwitchPanel (UiMenuManagerType panelToOpen) {
		base.SwitchPanel (panelToOpen);
	}




	#region Popup Handlers

	public void OnButtonSettings() {
		PopupData[] datas = { new Settings_Popup_Data() };
		MSingleton<PopupManager>.Instance.CreatePopup<Settings_Popup_Data>(PopupType.SettingsPopup, datas);
	}


	public void OnButtonEnergy() {
		// Any count below 5 offers the no-energy popup, while 5 or more shows the unlimited offer
		// instead.
		if (MSingleton<MTimer>.Instance.currentLives < MTimer.MAX_LIVES) {
			PopupData[] datas = { new NoEnergy_Popup_Data() };
			MSingleton<PopupManager>.Instance.CreatePopup<NoEnergy_Popup_Data>(PopupType.NoEnergy, datas);
		} else {
			PopupData[] datas = { new Unlimited_Popup_Data() };
			MSingleton<PopupManager>.Instance.CreatePopup<Unlimited_Popup_Data>(PopupType.Unlimited, datas);
		}
	}


	public void OnButtonStars() {
		PopupData[] datas = { new StarInfo_Popup_Data() };
		MSingleton<PopupManager>.Instance.CreatePopup<StarInfo_Popup_Data>(PopupType.StarInfo, datas);
	}

	public void OnButtonShop() {
		PopupData[] datas = { new Unlimited_Popup_Data() };
		MSingleton<PopupManager>.Instance.CreatePopup<Unlimited_Popup_Data>(PopupType.Unlimited, datas);
	}

	public void OnButtonMoreGames() {
		PopupData[] datas = { new MoreGames_Popup_Data() };
		MSingleton<PopupManager>.Instance.CreatePopup<MoreGames_Popup_Data>(PopupType.MoreGames, datas);
	}

	#endregion Popup Handlers



	void OnDestroy() {
		MSingleton<MTimer>.Instance.onLiveAdded -= OnLiveArrived;
		MSingleton<MTimer>.Instance.onTimerUpdated -= OnLiveTimerUpdated;
		MSingleton<GameData>.Instance.onProStatusChanged -= OnProVersionActivated;
	}
}

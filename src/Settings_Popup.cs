/*
 * Settings popup: Init shows the restore-purchases button on iOS and in the editor, and the quit
 * button on Android. On other platforms both keep their scene state. Other buttons switch
 * language, open external pages, quit, or replay the prologue. A restore keeps a waiting popup
 * open until IapManager reports back, and the settings popup closes only when the restore
 * succeeds.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Settings_Popup : BasePopup
{
    public GameObject btn_RestorePurchases;
    public GameObject btn_Quit;

    /// <summary>
    /// Dismiss action returned by CreateWaitingPopup; it is null when no waiting popup is open.
    /// </summary>
    private System.Action _destroyWaitingPopup;

    public bool isHiding;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
        base.Init(initData, popupManager);

        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                {
                    btn_RestorePurchases.SetActive(true);
                    btn_Quit.SetActive(false);

                    break;
                }
            case RuntimePlatform.Android:
                {
                    btn_RestorePurchases.SetActive(false);
                    btn_Quit.SetActive(true);

                    break;
                }
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsEditor:
                {
                    btn_RestorePurchases.SetActive(true);
                    btn_Quit.SetActive(false);
                    break;
                }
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

    /// <summary>
    /// Unlike the language popup, these switch the language without closing settings.
    /// </summary>
    public void OnBtnLanguage_EN()
    {
        Language.SwitchLanguage(LanguageCode.EN);
    }

    public void OnBtnLanguage_PL()
    {
        Language.SwitchLanguage(LanguageCode.PL);
    }

    public void OnBtnLanguage_TH()
    {
        Language.SwitchLanguage(LanguageCode.TH);
    }

    public void OnButtonPrivacyPolicy()
    {
        Application.OpenURL(GameData.PRIVACY_POLICY_URL);
    }

    public void OnButtonRateUs()
    {
        // The player is marked as rated as soon as the button is pressed, before the store page
        // opens.
        PlayerPrefs.SetInt("Rated", 1);
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(GameData.PLAYSTORE_URL);
        }
        else
        {
            Application.OpenURL(GameData.APPSTORE_URL);
        }
    }

    public void OnButtonQuitGame()
    {
        Application.Quit();
    }

    public void OnButtonRestorePurchases()
    {
        CreateNewWaitingPopup();
        MSingleton<IapManager>.Instance.RestorePurchases(RestorePurchaseCallback);
    }

    /// <summary>
    /// On failure the waiting popup is removed but settings stays open, so the player can try
    /// again.
    /// </summary>
    void RestorePurchaseCallback(bool success)
    {
        DestroyCurrentWaitingPopup();
        if (success)
        {
            HidePopup(null);
        }
    }

    public void OnButtonClose()
    {
        HidePopup(null);
    }

    void CreateNewWaitingPopup()
    {
        // Any earlier waiting popup is dismissed first, so only one is open and its dismiss action
        // is never overwritten.
        DestroyCurrentWaitingPopup();
        _destroyWaitingPopup = MSingleton<PopupManager>.Instance.CreateWaitingPopup(Language.Get("_LOADING"), false);
    }

    void DestroyCurrentWaitingPopup()
    {
        if (_destroyWaitingPopup != null)
        {
            _destroyWaitingPopup();
            _destroyWaitingPopup = null;
        }
    }

    public void OnButtonReplayProlog()
    {
        // The level load is passed as the hide callback rather than run here, so it starts through
        // the base hide.
        HidePopup(delegate
        {
            MSingleton<MapManager>.Instance.LoadLevelWithFade("Prolog");
        });
    }

    public override void HidePopup(System.Action finaly)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
        isHiding = true;
        base.HidePopup(finaly);
    }
}

public class Settings_Popup_Data : PopupData
{
}

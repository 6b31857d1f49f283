/*
 * Language picker: each button switches the game language through Language.SwitchLanguage and then
 * closes. Closing always passes the onDone callback from SetLanguagePopupData to the base hide, so
 * the caller can continue once the popup is done.
 */
using UnityEngine;

public class SetLanguagePopup : BasePopup
{
    private System.Action _onDone;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);

        base.Init(initData, popupManager);
        var data = initData as SetLanguagePopupData;
        _onDone = data.onDone;
    }

    /// <summary>
    /// The switch happens before the close, so onDone runs with the new language already set.
    /// </summary>
    public void OnButtonSelect_EN()
    {
        Language.SwitchLanguage(LanguageCode.EN);
        OnButtonClose();
    }

    public void OnButtonSelect_PL()
    {
        Language.SwitchLanguage(LanguageCode.PL);
        OnButtonClose();
    }

    public void OnButtonSelect_TH()
    {
        Language.SwitchLanguage(LanguageCode.TH);
        OnButtonClose();
    }

    public void OnButtonClose()
    {
        HidePopup(_onDone);
    }

    public override void HidePopup(System.Action finaly)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
        base.HidePopup(finaly);
    }
}

public class SetLanguagePopupData
{
    public System.Action onDone;

    public SetLanguagePopupData(System.Action onDone)
    {
        this.onDone = onDone;
    }
}

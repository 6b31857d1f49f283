/*
 * Plain popup that plays show and hide sounds and closes with no callback, either from its button
 * or from the Escape key.
 */
using UnityEngine;

public class Secret_Popup : BasePopup
{
    public override void Init<T>(T initData, PopupManager popupManager)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
        base.Init(initData, popupManager);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnButtonClose();
        }
    }

    public void OnButtonClose()
    {
        HidePopup(null);
    }

    public override void HidePopup(System.Action finaly)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
        base.HidePopup(finaly);
    }
}

public class Secret_Popup_Data
{
}

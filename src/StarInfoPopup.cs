/*
 * Informational popup with show and hide sounds that closes from its button or the Escape key;
 * isHiding makes Escape trigger the hide only once.
 */
using UnityEngine;

public class StarInfoPopup : BasePopup
{
    public override void Init<T>(T initData, PopupManager popupManager)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
        base.Init(initData, popupManager);
    }

    bool isHiding;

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

    public override void HidePopup(System.Action finaly)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
        isHiding = true;
        base.HidePopup(finaly);
    }
}

public class StarInfo_Popup_Data : PopupData
{
}

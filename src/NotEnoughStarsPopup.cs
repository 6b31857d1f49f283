/*
 * Shows a ready-made missing-stars message from NotEnoughStars_Popup_Data and closes by button or
 * Escape, with the usual show and hide sounds. HidePopup sets isHiding, so Update stops reacting
 * to Escape after any close.
 */
using System;
using PribeNex;
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughStarsPopup : BasePopup
{
	public Text missingStars;
	private bool isHiding;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
	    MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
        base.Init(initData, popupManager);
        NotEnoughStars_Popup_Data data = initData as NotEnoughStars_Popup_Data;
        // The text is used exactly as given; the caller formats the message.
        missingStars.text = data.missingStarsText;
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
		HidePopup(null);
	}
	public override void HidePopup(Action finaly)
	{
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
		isHiding = true;
		base.HidePopup(finaly);
	}
}

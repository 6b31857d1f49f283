/*
 * Tutorial hint shown without sounds: Init plays the animator state named by the
 * TutorialPopupAnimation value and shows the description from TutorialPopupData.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial_Popup : BasePopup
{
    public Animator actionAnimator;
    public Text desceiptionLabel;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
        base.Init(initData, popupManager);

        var data = initData as TutorialPopupData;
        // The enum value's name must match an animator state, and normalized time 0 restarts the
        // state from its beginning.
        actionAnimator.Play(data.animation.ToString(), 0, 0);
        desceiptionLabel.text = data.desctiption;
    }
}

public class TutorialPopupData
{
    public string desctiption;
    public TutorialPopupAnimation animation;

    public TutorialPopupData(string desctiption, TutorialPopupAnimation animation)
    {
        this.desctiption = desctiption;
        this.animation = animation;
    }
}

/*
 * Init stops time, opens a dialog popup with the lines, and switches the UI to the empty panel.
 * When localized is set, each line is translated with Language.Get first. When the popup reports
 * it is done, the popup hides, time is set back to 1, this object is destroyed and the in-game
 * panel returns. While time is stopped, SwipeDetector ignores swipes outside the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameDialog : MonoBehaviour
{
    public List<string> dialog;
    public bool localized;

    public bool active = true;

    public void Init()
    {
        Time.timeScale = 0f;
        if (localized)
        {
            List<string> languageDialog = new List<string>();
            foreach (var line in dialog)
            {
                // Empty lines are kept as they are instead of being looked up, so the number and
                // order of lines stay the same.
                if (!string.IsNullOrEmpty(line))
                {
                    languageDialog.Add(Language.Get(line));
                }
                else
                {
                    languageDialog.Add(line);
                }
            }
            MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog, new Dialog_Popup_Data(languageDialog, OnDialogDone));
        }
        else
        {
            MSingleton<PopupManager>.Instance.CreatePopup<Dialog_Popup_Data>(PopupType.Dialog, new Dialog_Popup_Data(dialog, OnDialogDone));
        }
        UIGamePlayManager.Instance.SwitchPanel(UIGamePlayManagerType.Empty);
    }

    private void OnDialogDone(BasePopup popup)
    {
        popup.HidePopup(()=>
        {
            // Runs after the hide finishes. Time scale is set to 1, not to its value before Init.
            Time.timeScale = 1f;
            Destroy(gameObject);
            UIGamePlayManager.Instance.SwitchPanel(UIGamePlayManagerType.InGame);
        });
    }
}

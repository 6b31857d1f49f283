/*
 * Holds the dialog lines and the callback that Dialog_Popup calls with itself once the last line
 * is fully shown.
 */
using System;
using System.Collections.Generic;

public class Dialog_Popup_Data
{
    public List<string> dialog = new List<string>();
    public Action<BasePopup> onFinalDialog;

    public Dialog_Popup_Data(List<string> dialog, Action<BasePopup> onFinalDialog)
    {
        this.dialog = dialog;
        this.onFinalDialog = onFinalDialog;
    }
}

/*
 * Holds the action that GameOver_Popup passes to HidePopup when it closes.
 */
using System;

public class GameOver_Popup_Data
{
    public Action callback;

    public GameOver_Popup_Data(Action callback)
    {
        this.callback = callback;
    }
}

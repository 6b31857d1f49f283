/*
 * Holds the message text that NotEnoughStarsPopup puts into its label.
 */
using UnityEngine;

public class NotEnoughStars_Popup_Data
{
    public string missingStarsText;

    public NotEnoughStars_Popup_Data(string msg)
    {
        missingStarsText = msg;
    }
}

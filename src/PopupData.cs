/*
 * Base of the init data classes that callers collect in PopupData arrays for
 * PopupManager.CreatePopup.
 */
public class PopupData
{
}

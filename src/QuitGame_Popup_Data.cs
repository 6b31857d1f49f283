/// <summary>
/// Adds no fields to PopupData, and QuitGame_Popup reads nothing from its init data.
/// </summary>
public class QuitGame_Popup_Data : PopupData
{
    
}

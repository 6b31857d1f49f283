/// <summary>
/// Adds no fields to PopupData, and NoEnergy_Popup reads nothing from its init data.
/// </summary>
public class NoEnergy_Popup_Data : PopupData
{
    
}

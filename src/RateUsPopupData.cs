/// <summary>
/// Adds no fields to PopupData, and RateUs_Popup reads nothing from its init data.
/// </summary>
public class RateUsPopupData : PopupData
{
    
}

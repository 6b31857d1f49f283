/// <summary>
/// Adds no fields to PopupData, and MoreGamesPopup reads nothing from its init data.
/// </summary>
public class MoreGames_Popup_Data : PopupData
{
}

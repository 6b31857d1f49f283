/*
 * Popup placement values passed to IClientImpl.SetGravityForPopups. They are not consecutive, so
 * refer to the named members rather than indexes.
 */
namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Gravity of a popup in VIEW_HANDLE coordinates.
	/// See https://developer.android.com/reference/android/view/Gravity.html.
	/// 
	/// The list of values is roughly copied here because we can't import Android classes from C#.
	/// </summary>
	public enum Gravity {
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1
	}
}

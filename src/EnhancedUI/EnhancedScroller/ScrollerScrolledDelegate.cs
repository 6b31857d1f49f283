using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// This delegate method executes when the scroller scrolls its position.
	/// </summary>
	public delegate void ScrollerScrolledDelegate (EnhancedScroller scroller, Vector2 val, float scrollPosition);
}

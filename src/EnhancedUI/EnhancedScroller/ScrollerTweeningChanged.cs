using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// This delegate method executes when the scroller begins tweening and stops tweening.
	/// </summary>
	/// <param name="scroller">The scroller that is tweening</param>
	/// <param name="tweening">If set to <c>true</c> then the scroller is tweening. If set to <c>false</c> then the scroller has stopped tweening.</param>
	public delegate void ScrollerTweeningChangedDelegate (EnhancedScroller scroller, bool tweening);
}

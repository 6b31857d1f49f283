namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// This delegate method is triggered when the scroller starts or stops scrolling
	/// </summary>
	/// <param name="scroller">The scroller that is scrolling</param>
	/// <param name="scrolling">Whether the scroller is scrolling or not</param>
	public delegate void ScrollerScrollingChangedDelegate (EnhancedScroller scroller, bool scrolling);
}

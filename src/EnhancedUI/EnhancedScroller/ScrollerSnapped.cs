using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// This delegate method is executed after the scroller has snapped to a cell.
	/// </summary>
	/// <param name="scroller">The scroller that was snapped</param>
	/// <param name="cellIndex">The index of the active cell if no data were provided</param>
	/// <param name="dataIndex">The data index of the active cell if data was provided</param>
	public delegate void ScrollerSnappedDelegate (EnhancedScroller scroller, int cellIndex, int dataIndex);
}

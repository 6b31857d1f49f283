using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
/// <summary>
	/// This delegate method to handle when cells become visible or invisible
	/// </summary>
	public delegate void CellViewVisibilityChangedDelegate (EnhancedScrollerCellView cellView);
}

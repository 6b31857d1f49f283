using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// A delegate interface that is required to be attached to your EnhancedScroller.
	/// </summary>
	public interface IEnhancedScrollerDelegate
	{
		/// <summary>
		/// This function is required to tell the scroller how many cells are in your
		/// data source list.
		/// </summary>
		/// <returns>The total number of cells in your data source list.</returns>
		int GetNumberOfCells(EnhancedScroller scroller);

		/// <summary>
		/// This function is required to tell the scroller the size of your cell in the scroller.
		/// </summary>
		/// <returns>The size of the cell.</returns>
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

		/// <summary>
		/// This function is required to provide the cell that occupies a given cell view index.
		/// It returns an EnhancedScrollerCellView object.
		/// </summary>
		/// <returns>The cell view for the target index.</returns>
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}
}

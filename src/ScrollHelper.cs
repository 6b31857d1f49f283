/*
 * Feeds the scenario list to an EnhancedScroller as its delegate. InitLevelList stores the list
 * and reloads the scroller. The scroller then asks for the cell count and sizes, and for a
 * LevelMapIcon bound to each visible index.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

[RequireComponent(typeof(EnhancedScroller))]
public class ScrollHelper : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView prefab;

	private List<Scenario> _scenarios = new List<Scenario>();
	public int cellSize = 170;

	void Awake()
	{
		scroller = GetComponent<EnhancedScroller>();
	}

	public void InitLevelList(List<Scenario> scenarios)
	{
		_scenarios = scenarios;
		// The delegate must be set before ReloadData, since the reload queries it.
		scroller.Delegate = this;
		scroller.ReloadData();
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return _scenarios.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return cellSize;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// The prefab must carry LevelMapIcon; the scroller may return a recycled view, which
		// SetData fully resets.
		var cellView = scroller.GetCellView(prefab) as LevelMapIcon;
		cellView.SetData(_scenarios[dataIndex], dataIndex);
		return cellView;
	}
}

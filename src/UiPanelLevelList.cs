/*
 * Level list view that fills the scroller with campaign scenarios and then picks a starting
 * position. It starts near the last played scenario if there is one, or else at the position that
 * SaveCurrentScrollPosition stored in PlayerPrefs.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using System;

public class UiPanelLevelList : MUI.MView<UiMenuManagerType> {
	public ScrollHelper scrollController;

	public override UiMenuManagerType Type {
		get{return UiMenuManagerType.LevelList;}
	}

	void Start () {
		scrollController.InitLevelList(MSingleton<GameData>.Instance.scenarios.availableCampaignScenarios);
		if (MSingleton<ProgressionManager>.Instance.CurrentScenario != null) {
			int scenarioIndex = 0;

			if (ProgressionManager.wasLevelFinished) {
				scenarioIndex = MSingleton<GameData>.Instance.scenarios.GetScenarioIndex(MSingleton<ProgressionManager>.Instance.CurrentScenario);
				if (scenarioIndex < MSingleton<GameData>.Instance.scenarios.availableCampaignScenarios.Count) {
					scenarioIndex++;
				}
			} else {
				scenarioIndex = MSingleton<GameData>.Instance.scenarios.GetScenarioIndex(MSingleton<ProgressionManager>.Instance.CurrentScenario);
			}

			// After a finished level the next cell is targeted, so index 4 becomes 5. Subtracting
			// 140 leaves room before that cell.
			scrollController.scroller.ScrollPosition = scrollController.scroller.GetScrollPositionForCellViewIndex(scenarioIndex, EnhancedScroller.CellViewPositionEnum.Before) - 140f;
		}else{
			scrollController.scroller.ScrollPosition = PlayerPrefs.GetFloat("levelListX", 0f);
		}
	}

	public void SaveCurrentScrollPosition() {
		PlayerPrefs.SetFloat("levelListX", scrollController.scroller.ScrollPosition);
	}
}

/*
 * Asset holding the ordered campaign scenario list and an index lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(fileName = "Scenario Data", menuName = "Game Data/Scenarios", order = 2)]
public class ScenarioData : ScriptableObject {
	public List<Scenario> availableCampaignScenarios = new List<Scenario>();

	public int GetScenarioIndex(Scenario scenario)
	{
		// A scenario missing from the list yields 0, the same index as the first scenario.
		if (availableCampaignScenarios.Contains(scenario))
			return availableCampaignScenarios.IndexOf(scenario);
		else
			return 0;
	}
}

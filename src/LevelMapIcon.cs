/*
 * A recycled cell in the level map scroller. It finds its child widgets once in Awake.
 * ScrollHelper then calls SetData each time the cell is bound to a scenario, and SetData picks one
 * of three states: playable with earned stars, locked, or star-gated milestone. OnClick uses the
 * resulting _isUnlocked and lockedByStars flags to start the level or explain why it is closed.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class LevelMapIcon : EnhancedScrollerCellView
{
	/// <summary>
	/// Set only by SetAsMiestone; OnClick uses it to decide whether to open the not-enough-stars
	/// popup.
	/// </summary>
	private bool lockedByStars = false;
	/// <summary>
	/// Filled in SetData and passed to the popup in OnClick.
	/// </summary>
	private string lockedByStarsMsg;
	
	private Scenario _scenario;
	private bool _isUnlocked;
	private int numberOfStars;
	private GameObject _mainBtn;

	public GameObject selector;

	private GameObject _lockedPanel;
	private GameObject _playablePanel;

	public GameObject minestonePanel;
	public Text minestoneLabel;

	private Text _levelIDLabel;
	private Text _chapterID;

	private GameObject _starContainer;
	private readonly Image[] stars = new Image[3];

	private bool _isHighLighted;

	void Awake()
	{
		// These lookups use child paths in the prefab, so renaming any of these children breaks
		// the icon.
		_mainBtn = transform.Find("MainBtn").gameObject;
		 
		 _lockedPanel = _mainBtn.transform.Find("Locked").gameObject;
		 _playablePanel = _mainBtn.transform.Find("Playable").gameObject;
		 _levelIDLabel = _playablePanel.transform.Find("levelID").GetComponent<Text>();
		 _chapterID = _playablePanel.transform.Find("chapter").GetComponent<Text>();
		 _starContainer = _playablePanel.transform.Find("StarContainer").gameObject;
		 stars[0] = _starContainer.transform.Find("E_star 1").GetComponent<Image>();
		 stars[1] = _starContainer.transform.Find("E_star 2").GetComponent<Image>();
		 stars[2] = _starContainer.transform.Find("E_star 3").GetComponent<Image>();
	}

	public void SetData(Scenario data, int index)
	{
		// Cleared first so a recycled cell does not keep a milestone flag from its previous
		// scenario.
		lockedByStars = false;
        
		// The sound and haptic fire on every bind, which happens as cells scroll into view.
		MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.ui_scrollWheel);
		PribeNex.HapticManager.Selection();
		if (MSingleton<GameData>.Instance == null) return;
        
		// Cells are reused, so every widget is switched off before the new state turns the right
		// ones back on.
		ResetIcon();
		_scenario = data;
		ScenarioSave scenarioSave = MSingleton<ProgressionManager>.Instance.GetScenarioSaveData(_scenario.levelID);

		// The first scenario in the list is playable even without save data.
		if (index == 0 && scenarioSave == null)
		{
			SetAsPlayable();
		}
		else if (scenarioSave != null)
		{
			SetAsPlayable();
            
			var nrOfStars = scenarioSave.collectedStars;
			// Enables the first collectedStars star images, for example two stars lights images 0
			// and 1.
			for (int i = 0; i < nrOfStars; i++)
			{
				stars[i].enabled = true;
			}
		}
		else
		{
			// index is at least 1 here, because index 0 without a save was handled above. A level
			// opens once the previous scenario has save data.
			var before = MSingleton<GameData>.Instance.scenarios.availableCampaignScenarios[index - 1];
			var beforeSave = MSingleton<ProgressionManager>.Instance.GetScenarioSaveData(before.levelID);
			if (beforeSave != null)
			{
				// For example, with 12 total stars and a minimum of 20, the icon shows the
				// milestone panel labeled "12/20".
				if (_scenario.isMineStone && MSingleton<ProgressionManager>.Instance.totalStars < _scenario.minimumStars)
				{
					lockedByStarsMsg = $"{MSingleton<ProgressionManager>.Instance.totalStars}/{_scenario.minimumStars}";
					SetAsMiestone();
				}
				else
				{
					SetAsPlayable();
					// The selector marks the next level to play, the one after the last saved
					// level.
					selector.SetActive(true);
				}
			}
			else
			{
				SetAsLocked();
			}
		}
	}

	private void ResetIcon()
	{
		_starContainer.SetActive(false);
		_isHighLighted = false;
		_chapterID.enabled = false;
        
		_lockedPanel.SetActive(false);
		_playablePanel.SetActive(false);
		selector.SetActive(false);
        
		minestonePanel.SetActive(false);
        
		foreach (var star in stars)
		{
			star.enabled = false;
		}
	}

	private void SetAsLocked()
	{
		_lockedPanel.SetActive(true);
		_isUnlocked = false;
	}

	private void SetAsPlayable()
	{
		_starContainer.SetActive(true);
		_playablePanel.SetActive(true);

		_isUnlocked = true;
		_chapterID.enabled = true;
		_levelIDLabel.text = _scenario.levelName;

		// The literal level name "Tutorial" is replaced with its localized text.
		if (_scenario.levelName == "Tutorial")
		{
			_levelIDLabel.text = Language.Get("_TUTORIAL");
		}
	}

	private void SetAsMiestone()
	{
		lockedByStars = true;
		minestonePanel.SetActive(true);
		minestoneLabel.text = $"{MSingleton<ProgressionManager>.Instance.totalStars}/{_scenario.minimumStars}";
		_isUnlocked = false;
	}

	public void OnClick()
	{
		if (_isUnlocked)
		{
			MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Tap);
			PribeNex.HapticManager.Selection();
			MSingleton<MapManager>.Instance.PlayLevel(_scenario);
		}
		else
		{
			MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Wrong);
			MSingleton<PopupManager>.Instance.CreateTooltip(Language.Get("_LVL_LOCKED"));
			// A milestone lock shows both the generic tooltip and the popup with the star count.
			if (lockedByStars)
			{
				MSingleton<PopupManager>.Instance.CreatePopup<NotEnoughStars_Popup_Data>(PopupType.NotEnoughStars, new NotEnoughStars_Popup_Data(lockedByStarsMsg));
			}
			PribeNex.HapticManager.Selection();
		}
	}
}

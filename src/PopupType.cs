/// <summary>
/// Popup kinds numbered from 1, so zero names no popup type.
/// </summary>
public enum PopupType{ 
	PausePopup = 1,  
	ResultPopup, 
	SettingsPopup, 
	TutorialPopup,
	NoEnergy,
	Unlimited,
	Dialog,
	RateUs,
	GameOver,
	Secret,
	StarInfo,
	NotEnoughStars,
	QuitPopup,
	MoreGames,
	SetLanguage
}

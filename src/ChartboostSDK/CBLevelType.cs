namespace ChartboostSDK {

	//
	// Summary:
	//     Defines the type of level being reported via Chartboost.LevelComplete(System.String).
	public enum CBLevelType {
		//
		// Summary:
		//     The highest sequential level of the game reached by the user.
		HIGHEST_LEVEL_REACHED = 1,
		//
		// Summary:
		//     The level of the area in the game the user is currently spending time in. Not
		//     necessarily sequential.
		CURRENT_AREA = 2,
		//
		// Summary:
		//     The level of a customizable avatar or character the user controls. Not necessarily
		//     sequential.
		CHARACTER_LEVEL = 3,
		//
		// Summary:
		//     A level type of your own defined, sequential structure.
		OTHER_SEQUENTIAL = 4,
		//
		// Summary:
		//     A level type of your own defined, a non-sequential structure.
		OTHER_NONSEQUENTIAL = 5
	}

}

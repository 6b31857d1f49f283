namespace ChartboostSDK {

	//
	// Summary:
	//     Determines how clicking behaves when the status bar is up.
	public enum CBStatusBarBehavior {
		//
		// Summary:
		//     Clicking will always work.
		Ignore = 0,
		//
		// Summary:
		//     Your app needs to display buttons at the bottom of the screen. Tapping a button
		//     will trigger the status bar and ignore the click. Tapping elsewhere will click
		//     as normal. Use this if you are using the Chartboost interstitial as a loading
		//     screen and need your own buttons in the loading screen to work.
		RespectButtons = 1,
		//
		// Summary:
		//     Clicking will enable the status bar instead of performing a click, as long as
		//     the status bar is showing.
		Respect = 2
	}
}

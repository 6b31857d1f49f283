namespace ChartboostSDK {

	//
	// Summary:
	//     Errors that can occur when clicking on an ad.
	public enum CBClickError {
		//
		// Summary:
		//     The URI of the click is invalid.
		UriInvalid = 0,
		//
		// Summary:
		//     The URI cannot be recognized and handled by the OS.
		UriUnrecognized = 1,
		//
		// Summary:
		//     Age Gate failure.
		AgeGateFailure = 2,
		//
		// Summary:
		//     Internal error.
		Internal = 3
	}

}

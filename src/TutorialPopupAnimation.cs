/// <summary>
/// Swipe gestures a tutorial popup can animate, with None as the last option.
/// </summary>
public enum TutorialPopupAnimation { SwipeLeft, SwipeRight, SwipeUp, None}

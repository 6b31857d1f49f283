/// <summary>
/// States of a dialog popup: animating, awaiting a tap, or final dialog.
/// </summary>
public enum DialogPopupStatus{ Animating, WaitingForTap, InFinalDialog }

/// <summary>
/// One-shot sound ids numbered from 1, so the default zero names no sound. The menu plays ZoomIn on
/// start and ZoomOut before loading a level.
/// </summary>
public enum Sfx_Single{ /*0*/ HitCelling = 1, SplashBloodOnScreen, MashroomBounce, FairyDust, MashroomSquiz, Dizzy, BirdPuff, HitGroundEnd, HitGroundStart, Bite, Burp, Collect_01, PortalIn, LevelDone, LevelDoneMelody, GameOver, PortalOut, OnCollected, PortalDisabled, Tap, heartBeat, pause, FairyDust_01, Init, PopupShow, PopupHide, ZoomIn, ZoomOut, CountingLoop, Firework, TubeIn, Crack, Eat, ui_btnCampagin, ui_btnEvents, ui_btnLeaderBoard, ui_btnSettings, ui_scrollWheel, TooltipShow, Wrong, Moving, MovingHit }

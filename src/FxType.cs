/// <summary>
/// Effect kinds; keyCollectedFx is pinned to 7 and the later members continue from 8.
/// </summary>
public enum FxType{diamondSmall_collect, portal_GetIn, gemGreenBig, bloodSplashFx,  keyCollectedFx = 7, hitGroundBats, jumpLongFx, jumpStartFx, jumpFx, bloodFountainFx, hitCellingFx, destroyPlatform}

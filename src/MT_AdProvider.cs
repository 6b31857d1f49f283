/// <summary>
/// Ad networks available for ads: Chartboost or Unity Ads.
/// </summary>
public enum MT_AdProvider {Chartboost, UnityAds}

/*
 * Holds fixed game settings: the bundle id, in-app purchase product ids, ad frequency, leaderboard
 * ids and an achievement list.
 */
using PribeNex;
using System.Collections.Generic;

public static class MT_Settings
{
    public const string GAME_BUNDLE_ID = "com.FenleVex.TalesOfAbbie";

    /// <summary>
    /// Has no initializer and no static constructor sets it, so it stays null.
    /// </summary>
    public static readonly string[] IAP_CONSUMABLE_IDS;

    public static readonly string[] IAP_NONCONSUMABLE_IDS = new string[]
    {
        "item_unlock"
    };

    public const int ADS_NUMBER_OF_FREE_SESSIONS = 0;
    public const int ADS_SHOW_EVERY_X_RUN = 2;

    public const string SOCIAL_GOOGLE_LEADERBOARD_ID = "";
    public const string SOCIAL_APPLE_LEADERBOARD_ID = "";

    public static List<AchievementProxyData> ACHIEVEMENT_PROXY_DATA = new List<AchievementProxyData>();
}

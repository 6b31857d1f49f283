// Stand-in for the Google Play Games plugin (GooglePlayGames): the calls that set the platform
// up. Signing in and achievements are served by the local UnityEngine.Social stand-in, so the
// platform only keeps its configuration and whether it was activated.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool DebugLogEnabled { get; set; }

        internal static PlayGamesClientConfiguration configuration;
        internal static bool activated;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            PlayGamesPlatform.configuration = configuration;
        }

        public static void Activate()
        {
            activated = true;
        }
    }
}

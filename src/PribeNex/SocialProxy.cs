/*
 * Bridges the game to the platform social service. On Start it activates Google Play Games as the
 * Social backend, signs the local user in, and then caches the user's achievements. In-game
 * achievement IDs are translated to and from Android or iOS IDs through the ACHIEVEMENT_PROXY_DATA
 * table, both when reporting progress and when listing unlocked achievements. Results reach other
 * code through the static onAchievementsDownloaded and onAchievementProgressReported actions,
 * which stay null until someone assigns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Application = UnityEngine.Application;
using Debug = UnityEngine.Debug;

namespace PribeNex
{
    public class SocialProxy : MSingleton<SocialProxy>
    {

        public bool isSocial;

        private List<IAchievement> userAchievements = new List<IAchievement>();

        public static Action onAchievementsDownloaded = null;
        public static Action<bool> onAchievementProgressReported = null;
        
        /// <summary>
        /// Activate makes Social calls go to Play Games, so it has to run before
        /// SocialAuthenticate.
        /// </summary>
        private void Start()
        {
            // init play games
            var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.Activate();
            
            // auth
            SocialAuthenticate();
        }

        public void SocialAuthenticate()
        {
            Social.localUser.Authenticate(OnAuthenticateCompleted);
        }

        /// <summary>
        /// Achievements are loaded whether or not sign-in succeeded; isSocial only gates
        /// OpenLeaderboard.
        /// </summary>
        private void OnAuthenticateCompleted(bool success)
        {
            isSocial = success;
            LoadAchievements();
        }

        public void ReportScore(long score)
        {
            var leaderboardID = string.Empty;

            // The outcome is only logged; callers get no result back.
            Social.ReportScore(score, leaderboardID, success =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });
        }

        public void OpenLeaderboard()
        {
            // Without a signed-in user this only retries sign-in and returns, so the caller must
            // call again to see the leaderboard.
            if (!isSocial)
            {
                SocialAuthenticate();
                return;
            }

            Social.ShowLeaderboardUI();
        }

        public void LoadAchievements()
        {
            Social.LoadAchievements(achievements =>
            {
                // The cache is replaced on every load, so a null or empty result leaves it empty,
                // and the download action still fires.
                userAchievements = new List<IAchievement>();
                if (achievements != null && achievements.Length > 0)
                {
                    foreach (var achievement in achievements)
                    {
                        userAchievements.Add(achievement);
                    }
                }

                if(onAchievementsDownloaded != null)
                {
                    onAchievementsDownloaded();
                }
            });
        }

        public void ReportAchievementProgress(string achievemdentID, float progress)
        {
            // SingleOrDefault throws if two table entries share the same in-game ID.
            var achievementData =
                MT_Settings.ACHIEVEMENT_PROXY_DATA.SingleOrDefault(o => o.achievementID == achievemdentID);
            if (achievementData == null)
            {
                Debug.LogError("Achievement: " + achievemdentID + " is not implemented!");
                return;
            }

            var platformAchievementID = GetPlatformSpecificAchievementId(achievemdentID);
            // An unknown ID or a platform with no mapping has already been logged by the lookup,
            // and nothing is reported.
            if (!string.IsNullOrEmpty(platformAchievementID))
                Social.ReportProgress(platformAchievementID, progress, AchievementReaportCallback);
        }

        private void AchievementReaportCallback(bool success)
        {
            if (onAchievementProgressReported != null)
            {
                onAchievementProgressReported(success);
            }
        }

        /// <summary>
        /// Built only from the last cached load. Incomplete achievements and platform IDs with no
        /// table entry are dropped, and before any load finishes it returns an empty list.
        /// </summary>
        public List<string> GetUnlockedAchievementIds()
        {
            var unlockedAch = new List<string>();
            foreach (var achievement in userAchievements)
            {
                if (!achievement.completed)
                    continue;

                var inGameAchievementID = GetInGameAchievementID(achievement.id);
                if (!string.IsNullOrEmpty(inGameAchievementID))
                {
                    unlockedAch.Add(inGameAchievementID);
                }
            }

            return unlockedAch;
        }

        public string GetInGameAchievementID(string platformAchievementID)
        {
            AchievementProxyData achievementData = null;

            // On any platform besides Android and iPhone no entry is searched, so the result is
            // null.
            if (Application.platform == RuntimePlatform.Android)
            {
                achievementData =
                    MT_Settings.ACHIEVEMENT_PROXY_DATA.SingleOrDefault(
                        o => o.google_achievementID == platformAchievementID);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                achievementData =
                    MT_Settings.ACHIEVEMENT_PROXY_DATA.SingleOrDefault(o =>
                        o.ios_achievementID == platformAchievementID);
            }

            if (achievementData == null)
                return null;

            return achievementData.achievementID;

        }

        public string GetPlatformSpecificAchievementId(string inGameAchievementID)
        {
            var achievementData =
                MT_Settings.ACHIEVEMENT_PROXY_DATA.SingleOrDefault(o => o.achievementID == inGameAchievementID);
            if (achievementData == null)
            {
                Debug.LogError("Could'n find achievement data: " + inGameAchievementID);
                return null;
            }

            // On Android, an entry whose Google ID is null or empty breaks out of the switch and
            // ends in the error below; so does every other platform.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    if (!string.IsNullOrEmpty(achievementData.google_achievementID))
                        return achievementData.google_achievementID;
                    break;
                case RuntimePlatform.IPhonePlayer:
                    if (!string.IsNullOrEmpty(achievementData.ios_achievementID))
                        return achievementData.ios_achievementID;
                    break;
            }

            Debug.LogError("Could'n find platform specific achievement data: " + inGameAchievementID);
            return null;
        }
    }

    /// <summary>
    /// One row of the translation table, pairing an in-game achievement ID with its Google and iOS
    /// IDs.
    /// </summary>
    [Serializable]
    public class AchievementProxyData
    {
        public string achievementID;

        public string google_achievementID;
        public string ios_achievementID;

        public AchievementProxyData(string achievementID, string google_achievementID, string ios_achievementID)
        {
            this.achievementID = achievementID;
            this.google_achievementID = google_achievementID;
            this.ios_achievementID = ios_achievementID;
        }
    }
}

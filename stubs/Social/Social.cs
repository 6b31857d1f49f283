// Stand-in for Unity's Social API (UnityEngine.Social): a local player who always signs in.
// Achievement progress is kept in memory per id and comes back from LoadAchievements; scores and
// the leaderboard screen are printed as "[social] score <n>" and "[social] leaderboard".
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalPlayer _localUser = new LocalPlayer();
        private static readonly List<Achievement> _achievements = new List<Achievement>();

        public static ILocalUser localUser
        {
            get { return _localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            // The board id is ignored, and the callback always gets true. Unity hands the score to
            // the active social platform, and the callback receives that platform's answer.
            Engine.Print("[social] score " + score.ToString(CultureInfo.InvariantCulture));
            if (callback != null)
                callback(true);
        }

        // Progress never goes down: the highest value reported for an id is kept.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (string.IsNullOrEmpty(achievementID))
            {
                if (callback != null)
                    callback(false);
                return;
            }

            Achievement achievement = _achievements.Find(a => a.id == achievementID);
            if (achievement == null)
            {
                achievement = new Achievement(achievementID);
                _achievements.Add(achievement);
            }
            achievement.percentCompleted = Math.Max(achievement.percentCompleted, progress);

            if (callback != null)
                callback(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] achievements = new IAchievement[_achievements.Count];
            for (int i = 0; i < _achievements.Count; i++)
                achievements[i] = _achievements[i];

            if (callback != null)
                callback(achievements);
        }

        public static void ShowLeaderboardUI()
        {
            Engine.Print("[social] leaderboard");
        }

        private sealed class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds at once, with no platform involved.
                authenticated = true;
                if (callback != null)
                    callback(true);
            }
        }

        private sealed class Achievement : IAchievement
        {
            public Achievement(string id)
            {
                this.id = id;
            }

            public string id { get; private set; }
            public double percentCompleted { get; set; }

            public bool completed
            {
                get { return percentCompleted >= 100.0; }
            }
        }
    }
}

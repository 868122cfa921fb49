// Stand-in for UnityEngine.Social, the sign-in and play-services front: signing in always succeeds;
// reported achievements and scores are kept for the process and shown by printing them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly List<IAchievement> achievements = new List<IAchievement>();
        static readonly List<string> scores = new List<string>();

        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            IAchievement achievement = achievements.Find(a => a.id == achievementId);
            if (achievement == null)
            {
                achievement = new Achievement(achievementId);
                achievements.Add(achievement);
            }
            achievement.percentCompleted = Math.Max(achievement.percentCompleted, progress);
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(board + ": " + score);
            callback(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(achievements.ToArray());
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements UI with " + achievements.Count + " achievement(s)");
            foreach (IAchievement a in achievements)
            {
                Debug.Log("Social:   " + a.id + " " + a.percentCompleted + "%" + (a.completed ? " completed" : string.Empty));
            }
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard UI with " + scores.Count + " score(s)");
            foreach (string score in scores)
            {
                Debug.Log("Social:   " + score);
            }
        }
    }
}

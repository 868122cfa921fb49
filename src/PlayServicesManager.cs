/*
 * Passes achievements, scores and the leaderboard and achievement screens through Unity's Social
 * API, with one empty callback for every report.
 */
using UnityEngine;

/// <summary>
/// Achievements and the leaderboard, through Social. Results of the reports are not used.
/// </summary>
public static class PlayServicesManager
{
    public static void UnlockAchievement(string id)
    {
        // A progress of 100.0 marks the achievement as fully earned.
        Social.ReportProgress(id, 100.0, onReported);
    }

    public static void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public static void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    public static void SubmitScore(long score, string board)
    {
        Social.ReportScore(score, board, onReported);
    }

    public static void AllGunsUnlockedAchievementCheck()
    {
        // Gun numbers run from 1 to the price table's length, which is 11 here; the first locked
        // gun ends the check without unlocking anything.
        for (int gun = 1; gun <= STATCONSTANTS.gunCoinPrice.Length; gun++)
        {
            if (!PreferenceManager.getIsGunUnLocked(gun))
            {
                return;
            }
        }
        UnlockAchievement("YOUR_ACHIEVEMENT_ID_ALL_GUNS");
    }

    private static void onReported(bool success)
    {
    }
}

/*
 * Signs the local user in when the component starts, reports scores to one leaderboard and unlocks
 * achievements, all through Unity's Social API. The instance is published in Awake for other
 * scripts. The unlock methods act only on exact threshold values, so callers must pass the
 * threshold itself when it is reached. Results of reports and unlocks are ignored.
 */
using UnityEngine;

/// <summary>
/// Sign-in, the best-score leaderboard and the score achievements, through Unity's Social API.
/// </summary>
public class GoogleServices : MonoBehaviour
{
    public static GoogleServices Instance;

    private const string LEADERBOARD_BEST_SCORE = "leaderboard_best_score";
    private const string ACHIEVEMENT_SCORE_100 = "achievement_score_100";
    private const string ACHIEVEMENT_SCORE_500 = "achievement_score_500";
    private const string ACHIEVEMENT_SCORE_1000 = "achievement_score_1000";
    private const string ACHIEVEMENT_SCORE_2000 = "achievement_score_2000";
    private const string ACHIEVEMENT_SCORE_5000 = "achievement_score_5000";
    private const string ACHIEVEMENT_OVERALL_10000 = "achievement_overall_10000";
    private const string ACHIEVEMENT_OVERALL_25000 = "achievement_overall_25000";
    private const string ACHIEVEMENT_OVERALL_100000 = "achievement_overall_100000";
    private const string ACHIEVEMENT_OVERALL_200000 = "achievement_overall_200000";
    private const string ACHIEVEMENT_OVERALL_500000 = "achievement_overall_500000";

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // The outcome of sign-in is only logged; nothing is retried.
        Social.localUser.Authenticate(success => Debug.Log("Signed in: " + success));
    }

    public bool CheckAuthentication()
    {
        return Social.localUser.authenticated;
    }

    public void UploadScore(int score)
    {
        // The report's result is ignored.
        Social.ReportScore(score, LEADERBOARD_BEST_SCORE, success => { });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>Thresholds of a single game's score: 100, 500, 1000, 2000 and 5000.</summary>
    public void UnlockAchievement(int score)
    {
        // Only an exact match unlocks: 500 unlocks the 500 achievement, but 550 unlocks nothing.
        switch (score)
        {
            case 100: Unlock(ACHIEVEMENT_SCORE_100); break;
            case 500: Unlock(ACHIEVEMENT_SCORE_500); break;
            case 1000: Unlock(ACHIEVEMENT_SCORE_1000); break;
            case 2000: Unlock(ACHIEVEMENT_SCORE_2000); break;
            case 5000: Unlock(ACHIEVEMENT_SCORE_5000); break;
        }
    }

    /// <summary>Thresholds of the overall score: 10000, 25000, 100000, 200000 and 500000.</summary>
    public void UnlockAchievementOverall(int score)
    {
        // Same exact matching: 25000 unlocks, but 30000 does nothing.
        switch (score)
        {
            case 10000: Unlock(ACHIEVEMENT_OVERALL_10000); break;
            case 25000: Unlock(ACHIEVEMENT_OVERALL_25000); break;
            case 100000: Unlock(ACHIEVEMENT_OVERALL_100000); break;
            case 200000: Unlock(ACHIEVEMENT_OVERALL_200000); break;
            case 500000: Unlock(ACHIEVEMENT_OVERALL_500000); break;
        }
    }

    private void Unlock(string achievement)
    {
        // Progress 100.0 marks the achievement fully complete.
        Social.ReportProgress(achievement, 100.0, success => { });
    }
}

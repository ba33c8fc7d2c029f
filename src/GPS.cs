/*
 * Keeps one instance in main across scene loads, signs the local user in on Start, and reports
 * scores to the board named by leaderboard, where Social keeps only a signed-in player's best.
 */
using UnityEngine;

public class GPS : MonoBehaviour
{
    public static GPS main
    {
        get;
        private set;
    }
    public string leaderboard = "leaderboard_best_score";

    void Awake()
    {
        main = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        Social.localUser.Authenticate(success => Debug.Log("signed in: " + success));
    }

    public void addScoreLeaderboard(int score)
    {
        Social.ReportScore(score, leaderboard, success => Debug.Log("score reported: " + success));
    }

    public void showLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}

/*
 * Static leaderboard entry points that share one static loggedIN flag; each method body is empty,
 * so calls do nothing.
 */
using UnityEngine;

public class LeaderboardManager : MonoBehaviour
{
    public static bool loggedIN = false;

    private void Start()
    {
    }

    public static void AuthenticateToGameCenter()
    {

    }

    public static void ReportScore(long score, string leaderboardID)
    {
        if (LeaderboardManager.loggedIN)
        {

        }
    }

    public static void ShowLeaderboard()
    {
    }
}

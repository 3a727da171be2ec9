using UnityEngine;
using GooglePlayGames;
using Leaderboard;

/// <summary>
/// Play Games sign-in and the game's leaderboard.
/// </summary>
public class GameLeaderboard : MonoBehaviour
{
    public void LoginOrSignOut()
    {
        if (PlayGamesPlatform.signedIn)
        {
            PlayGamesPlatform.SignOut();
        }
        else
        {
            PlayGamesPlatform.Authenticate();
        }
    }

    public void ShowLeaderboard()
    {
        if (!PlayGamesPlatform.signedIn)
        {
            PlayGamesPlatform.Authenticate();
        }

        PlayGamesPlatform.ShowLeaderboardUI(GPGSIds.leaderboard_road_craft);
    }

    /// <summary>
    /// Kept by the board only while signed in.
    /// </summary>
    public void ReportScore(int score)
    {
        PlayGamesPlatform.ReportScore(score, GPGSIds.leaderboard_road_craft);
    }
}

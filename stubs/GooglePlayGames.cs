// Stand-in for Google Play Games sign-in and leaderboards: sign-in succeeds as a local user, and each
// board keeps the best score reported while signed in.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        public static bool signedIn;

        public static void Authenticate()
        {
            signedIn = true;
            Console.WriteLine("Play Games: signed in as the local user");
        }

        public static void SignOut()
        {
            signedIn = false;
            Console.WriteLine("Play Games: signed out");
        }

        public static void ReportScore(long score, string board)
        {
            if (signedIn && score > bestScores.GetValueOrDefault(board))
            {
                bestScores[board] = score;
            }
        }

        public static void ShowLeaderboardUI(string board) =>
            Console.WriteLine($"Leaderboard {board}: best {bestScores.GetValueOrDefault(board)}");
    }
}

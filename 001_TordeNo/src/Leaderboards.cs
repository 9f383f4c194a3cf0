/*
 * Sends scores to the games service and opens the leaderboard screen, both only for a signed-in
 * user; every leaderboard number maps to the same identifier string.
 */
namespace TordeNo
{
    public static class LeaderboardManager
    {
        public static void submitScore(int nLeaderboard, long score)
        {
            if (!g.gamesServices.IsSignedIn()) return;
            // Reset before submitting and set again by OnScoreReceived, whether or not the submit
            // succeeded.
            lastSubmitedScoreHasAnswer = false;
            g.gamesServices.SubmitScore("YOUR_LEADERBOARD_ID", score, OnScoreReceived);
        }
        public static string getLeaderboardId(int nLeaderboard)
        {
            return "YOUR_LEADERBOARD_ID";
        }

        static bool lastSubmitedScoreHasAnswer = false;
        static void OnScoreReceived(bool ok)
        {
            lastSubmitedScoreHasAnswer = true;
        }

        public static void showLeaderboard(int nLeaderboard)
        {
            // While sign-in is still running, showing the board is put off to the callback run
            // after sign-in, and the signed-in check is made again there.
            if (g.gamesServices.IsSigningIn())
            {
                g.gamesServices.AfterSignInProcess(() => { _showLeaderboard(nLeaderboard); });
                return;
            }
            _showLeaderboard(nLeaderboard);
        }

        static void _showLeaderboard(int nLeaderboard)
        {
            if (!g.gamesServices.IsSignedIn()) return;
            g.gamesServices.ShowLeaderboard("YOUR_LEADERBOARD_ID");

        }
    }
}

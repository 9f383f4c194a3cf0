/*
 * Declares the games-services contract for sign-in, achievements, leaderboards and scores;
 * leaderboards are passed as object, and score submission and rank lookup report back through
 * callbacks.
 */
using Microsoft.Xna.Framework;
using System;

namespace Snippets
{
	public interface IGamesServices
	{
		void SignInClicked();
		void SignOut();
		void ShowAchievements();
		void UnlockFullAchievement(string achievementID);
		void SetAchievementProgress(string achievementID, int steps);
		void ShowLeaderboards();
		void ShowLeaderboard(object leaderboard);
		void SubmitScore(object leaderboard, long score, System.Action<Boolean> callback = null);

		void GetRankForCurrentPlayer(object leaderboard, System.Action<LeaderboardRank> rankAction);
		void AfterSignInProcess(Action act);
		bool IsSignedIn();
		bool IsSigningIn();
	}
}

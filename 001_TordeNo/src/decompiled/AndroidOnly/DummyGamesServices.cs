/*
 * Implements IGamesServices with no effect: every action does nothing, no callback is ever
 * invoked, and both sign-in queries return false, so callers see a player who is never signed in.
 */
using System;

namespace Snippets
{
	public class DummyGamesServices : IGamesServices
	{
		public void OnCreate(object parm)
		{
		}

		public void OnStart()
		{
		}

		public void OnStop()
		{
		}

		public void SignInClicked()
		{
		}

		public void SignOut()
		{
		}

		public void AfterSignInProcess(Action act)
		{
		}

		public void ShowAchievements()
		{
		}

		public void UnlockFullAchievement(string achievementID)
		{
		}

		public void SetAchievementProgress(string achievementID, int steps)
		{
		}

		public void ShowLeaderboard(object o)
		{
		}

		public void ShowLeaderboards()
		{
		}

		/// <summary>
		/// The callback is never called, so a caller waiting for a submit result receives nothing.
		/// </summary>
		public void SubmitScore(object o, long L, Action<bool> s)
		{
		}

		public void GetRankForCurrentPlayer(object leaderboard, Action<LeaderboardRank> rankAction)
		{
		}

		public bool IsSignedIn()
		{
			return false;
		}

		public bool IsSigningIn()
		{
			return false;
		}
	}
}

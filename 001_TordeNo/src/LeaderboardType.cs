/*
 * Kinds of leaderboard; only a global score board is listed.
 */
namespace TordeNo
{
	public enum LeaderboardType
	{
		GlobalScore
	}
}

/*
 * Player facts for score lists, with a settable rank.
 */
namespace TordeNo
{
	public interface IOnlinePlayer
	{
		int positionInScores { get; set; }
		int score { get; }
		string country { get; }
		string name { get; }
		int nKills { get; }
		bool isCurrentPlayer();
	}
}

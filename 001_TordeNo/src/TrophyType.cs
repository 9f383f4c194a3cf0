/*
 * Trophies for episodes, kill and pickup totals, and brick breaking.
 */
namespace TordeNo
{
	//! Values index g.progress.trophyProgress.
	public enum TrophyType
	{
		/// <summary>
		/// At -1, None puts BeatEpisode1 at 0 and MasterBrickBreaker at 15.
		/// </summary>
		None = -1,
		BeatEpisode1,
		BeatEpisode2,
		BeatEpisode3,
		BeatEpisode4,
		BeatEpisode5,
		BeatEpisode6,
		BeatTutorial,
		Kill100Mummies,
		Kill500Troopers,
		Kill1000Zombies,
		Rescue100Hostages,
		Pick5000Coins,
		Get128Stars,
		Convert50Cash,
		IndestructibleBrickBreaker,
		MasterBrickBreaker
	}
}

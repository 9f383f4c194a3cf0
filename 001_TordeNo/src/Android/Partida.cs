/*
 * Holds the state of the game in play as plain public fields; when GameStorage resumes a saved
 * game, it first loads the level from a fresh Partida that carries only difficulty, city, level
 * and onlineGame.
 */
namespace TordeNo
{
	//! The game being played: where (difficulty, city, level), how it goes and its in-game menu.
	public class Partida
	{
		public int dificultat = 1;
		public int nCity;
		public int nLevel;
		public int level;
		public bool onlineGame;

		public IngameMenuType ingameMenu;
		public bool exitingLevel;
		/// <summary>
		/// XmlIgnore keeps this object reference out of XML serialization.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public StairsObject exitObject;
		public VisibleMapData visibilityData = new VisibleMapData();
		public bool showSecrets;

		public int totalMilis;
		public int timePerGame;
		public int invulnerableTime;
		public float redScreenTint;
		public int lives;

		public int score;
		public float onlineScore;
		public int coins;
		public int cashBonus;
		public int nKills;
		public int nEnemiesGenerated;
		public int rescued;
		public int nSecretsRevealed;
		public float finalStarScore;
	}
}

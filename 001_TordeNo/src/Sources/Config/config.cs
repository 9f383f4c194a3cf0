namespace TordeNo
{
	//----------------------GAME CONFIG------------
	public class GameConfig
	{
		public string playerName;
		public string anonymousUserId;
		public int lastShownChangelog;
		public int bloodMode;
		public int bloomMode;
		public bool askedUpDown;
		public bool allowUpDownTargetting;
		public string country;
		public string selectedCountry;
		public string selectedLanguage;
		public int logLevel;
		public string firstInstalledVersionFullVersion;
		public int sessions;
		public bool tutorialPassed;
		public bool firstGame = true;
		public bool playedFirstOnlineGame;
		public int bdOrder;
		public bool bdBlockUsed;
		public bool ratedUs;
		public long lastLoginTicks;
		public bool allowInApp_appLevel;
		public bool iapLogAll;
		public bool iapLogErrors;
		public int iapAcumulateErrors;
		public bool wifiAllowed;
		public int cashBought;
		public int consumableCashBought;
		public int cashSpent;
		public int cashBonus;
		public int cashRegalat;
		public bool noAdvertsPurchased;
		public bool infiniteAmmoPurchased;
		public bool allUnlockedPurchased;
		public bool playedAgainstAndroid;
		public int rewardValue;
		public int onlineID = -1;
		public Snippets.AdvertManagerConfiguration adCfg = new Snippets.AdvertManagerConfiguration();
		public Snippets.AdvertManagerConfiguration intAdCfg = new Snippets.AdvertManagerConfiguration();
		public Snippets.OwnAdsConfig ownAdsConfig = new Snippets.OwnAdsConfig();
		public string lastIP = "8.8.8.8";
		public bool playServicesAutomaticSignIn = true;
		public int soundSetting = 3;
		public int musicSetting = 2;
		public bool extraBlood = true;
		public int showControls = 1;
		public int movementSensitivity = 2;
		public int turnAroundSensitivity = 2;
		public bool vibration = true;
		public int firstInstalledVersion = -1;
		public int dificultatDefault = 1;
		public int maxLevelReached = -20;
		public bool showAmmoHealthWarnings = true;
		public System.Collections.Generic.List<string> llistaComprats = new System.Collections.Generic.List<string>();
		public bool allowInApp = true;
		public System.Collections.Generic.List<string> iosNCP = new System.Collections.Generic.List<string>();
		/// <summary>
		/// Starting balance that getRemainingCash always adds on top of bought and gifted cash.
		/// </summary>
		public int cashFree = 5;
	}

	//----------------------CITY PROGRESS------------
	public class CityProgress
	{
		public int coins; //totesmonedes desde que ha entrat a aquesta ciutat (excepte que esborri roba)
		/// <summary>
		/// isLevelLocked reads stars[nLevel-1] only for levels 1 to 5, so only indices 0 to 4 gate
		/// levels.
		/// </summary>
		public float[] stars = new float[6];  //0=sense estrella        1=estrella fosca allargada      2=estrella bebé      3=buena    4=big daddy
		
		public float hp=0;
		public float armor=0;
		
		public bool[] hasWeapon = new bool[16];
		public int[] ammoAmmount = new int[8];
		
		public int[] flags = new int[8];
		
		//----
		
		public bool isLevelLocked(int nLevel)
		{
			// Either unlock flag opens every level, including numbers 6 and above, before any
			// other check.
			if ((g.unlockAll) || (g.cfg.allUnlockedPurchased))
				return false;
			
			if (nLevel == 0) //esta seria la city central, la poblacio, que mai està locked, accesible desde el lider board (pero sense poder entrar)
				return false	;

			// Checked before the stars lookup, so a level number of 6 or more never indexes stars.
			if (nLevel>= 6) //de moment nomes hi ha 6 edificis per descarregar
				return true;
				
			//Level 1 ( = indice 0) --> stars[0]>0    nos ressabados , ya que la index 0 es el tutorial
			//Level 2 ( = indice 1) --> stars[1]>0     els demes es un difucultad anterior 
			if (stars[nLevel-1]>0)
				return false;
				
			// Reached when the previous index has no stars: level 3 stays locked while stars[2] is
			// 0.
			return true;
		}
	}
	
	//--------------------DIFFICULTY PROGRESS------

	public class DifficultyProgress
	{
		/// <summary>
		/// Slots start null; this array alone creates no CityProgress objects.
		/// </summary>
		public CityProgress[] _cityProgress = new CityProgress[64]; //procentatge del parcial de la ciutat
	}
}

namespace TordeNo
{
    public static class pcfg
    {
        /// <summary>
        /// True once MainFSM.LoadContent sets the GUI size to 800x480.
        /// </summary>
        public static bool isLandscape { get { return g.guiWidth > g.guiHeight; } }
        public static string webServicePlatform = "and";
        public static bool platformAllowsAds = true; //If it's false, neither noAd button nor ads will appear
        public static bool exitAllowed = false;
        public static bool plaformAllowsTombstone = true;
        public static bool isTVOS = false;
        public static bool leaderboardsAvailable = true;
        public static bool cashIsConsumable = true; //If false, cash in inapp products provides no cash to the player
        public static bool railModeVersion = true;
    }
}

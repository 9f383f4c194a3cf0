/*
 * Shows square ads for other games from a list downloaded per store. initialize creates a single
 * instance, which starts the download on the thread pool. The download fills allAdsList,
 * adsToShowList and firstAds, and fetches missing images into roaming storage. getRandomSquareAd
 * then picks from the ads whose image file is present, loading the texture on first use.
 * processClick records the clicked game in the shared config so it is left out of later rotations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Android.Content;

namespace Snippets
{
    // Be sure to always call initialize before doing anything (even constructors don't work)
    // Call initialize when you have the cfg data.
    public class SquareAds
    {
        /// <summary>
        /// Later calls return the existing instance and ignore their arguments.
        /// </summary>
        static public SquareAds initialize(string store, SquareAdsConfig cfg, int currentGameID)
        {
            if (instance == null)
                instance = new SquareAds(store, cfg, currentGameID);
            return instance;
        }

        public class SquareAdsConfig
        {
            /// <summary>
            /// Ids of games whose ad was clicked. The list belongs to the caller's config, and
            /// processClick adds to it.
            /// </summary>
            public List<int> clickedGames = new List<int> ();
        }

        private static SquareAds instance;

        /// <summary>
        /// Prefix for every stored image name; for example, a file named icon.png is stored as
        /// squad_icon.png.
        /// </summary>
        private const string SquadHeader = "squad_";
        string store;
        int currentGameID;
        bool notifyClicksToServer;

        SquareAdsConfig cfg;
        List<SquareAdData> adsToShowList = new List<SquareAdData>();
        List<SquareAdData> firstAds = new List<SquareAdData>();
        List<SquareAdData> allAdsList = new List<SquareAdData>();
        private ITextureLoader texLoader;

        private SquareAds(string store, SquareAdsConfig cfg, int currentGameID)
        {
            this.store = store;
            this.cfg = cfg;
            this.currentGameID = currentGameID;
            texLoader = ServiceManager.GetService<ITextureLoader>();

            ThreadTools.runInThreadPool(() => { downloadData(); });
        }

        public class SquareAdData
        {
            public int gameId;
            public string file;
            public string link;
            public bool fileIsPresent = false;
            public Texture2D tex;
        }

        private async void downloadData()
        {
            byte[] data = await DownloadHelper.GET(string.Format(TordeNo.Networking.NetThread.serverAddress + "ads/squad/v1/{0}.kml", store));

            if (data == null)
                return;

            KMLTree tree = KMLTree.createKMLTree(data);

            foreach (KMLTree node in tree.findAll("sqad"))
            {
                SquareAdData newAd = new SquareAdData();
                newAd.gameId = node.getInt("id", -1);
                newAd.file = node.getString("file", null);
                newAd.link = node.getString("link", null);

                // Entries whose file name has any path part are skipped, so downloads and storage
                // stay under the squad_ prefix.
                if (!isPlainFileName(newAd.file))
                    continue;
            
                // Ads for the running game are never listed. Clicked games still go into
                // allAdsList, so they can return when adsToShowList runs out.
                if (newAd.gameId != currentGameID)
                {
                    allAdsList.Add(newAd);

                    if (!cfg.clickedGames.Contains(newAd.gameId))
                        adsToShowList.Add(newAd);

                    if (!FileIO.roamingFileExists(SquadHeader + newAd.file))
                        downloadImage(newAd);
                    else
                        newAd.fileIsPresent = true;
                }
            }

            firstAds.Clear();
            // A comma-separated list of game ids shown before any random choice. Ids not in
            // adsToShowList, such as clicked or unknown games, are dropped.
            int [] first = tree.getIntArray("first", ',');
            if (first != null)
            {
                foreach (int gameId in first)
                {
                    SquareAdData data2 = getAdByGameId(gameId);
                    if (data2 != null)
                        firstAds.Add(data2);
                }
            }
        }

        private static bool isPlainFileName(string name)
        {
            if (name == null)
                return true;

            return name == Path.GetFileName(name)
                && name != "." && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && name.IndexOf('\\') < 0;
        }

        private SquareAdData getAdByGameId(int gameId)
        {
            for (int n = 0; n < adsToShowList.Count; n++)
            {
                if (adsToShowList[n].gameId == gameId)
                    return adsToShowList[n];
            }
            return null;
        }

        private async void downloadImage(SquareAdData sad)
        {
            byte[] data = await DownloadHelper.GET(string.Format(TordeNo.Networking.NetThread.serverAddress + "ads/squad/img/{0}", sad.file));
                
            if (data != null)
            {
                FileIO.writeRoamingFile(SquadHeader + sad.file, new MemoryStream(data));
                // Set only once the file has been written, so the ad becomes selectable only after
                // its image is in storage.
                sad.fileIsPresent = true;
            }
        }

        public SquareAdData getRandomSquareAd()
        {
            // While firstAds has entries, they are served in turn. If none of them has its image
            // yet, null is returned instead of falling back to the random list.
            if (firstAds.Count > 0)
            {
                SquareAdData result = loadAdFromCustomList(firstAds);
                if (result != null)
                {
                    firstAds.Remove(result);
                    return result;
                }
                else
                    return null;
            }

            // Once every listed ad has been clicked and removed, the rotation restarts from the
            // full list.
            if (adsToShowList.Count == 0)
                adsToShowList.AddRange(allAdsList);     // We should never remove from allAdsList

            return loadAdFromCustomList(adsToShowList);
        }

        SquareAdData loadAdFromCustomList(List<SquareAdData> adList)
        {
            // First remvoe, from a list of copies, any whose file does not get loaded yet.
            // This avoids bug with multithreading.
            List<SquareAdData> pendingList = adList.FindAll(p => p.fileIsPresent);

            if (pendingList.Count == 0)
                return null;

            int n = cpp.randBetween(0, pendingList.Count);

            // Textures are loaded once and cached on the ad object. If the stored file cannot be
            // read, the ad is marked missing and null is returned for this call.
            if (pendingList[n].tex == null)
            {
                MemoryStream ms = FileIO.readRoamingFile(SquadHeader + pendingList[n].file);
                if (ms == null)
                {
                    pendingList[n].fileIsPresent = false;
                    return null;
                }

                pendingList[n].tex = texLoader.safeLoadFromStream(ms);
            }
            return pendingList[n];
        }

        // ReSharper disable once UnusedMember.Global
        public void processClick(SquareAdData ad, string medium)
        {
            // Removing by game id drops the matching entry from the rotation. The click is
            // recorded in the config only once per game.
            adsToShowList.Remove(getAdByGameId(ad.gameId));
            if (!cfg.clickedGames.Contains(ad.gameId))
            {
                cfg.clickedGames.Add(ad.gameId);

                if (notifyClicksToServer && !Tools.isDebugMode())
                {
                    // GameA = clicked ad from this game
                    // GameB = shown to this game
                    string url = string.Format(TordeNo.Networking.NetThread.serverAddress + "logs/sqad.php?s={0}&d={1}&m={2}&p={3}",
                        currentGameID, ad.gameId, medium,  (int)PlatformInfo.getPlatform());

                    ISafeHttpNotify http = ServiceManager.GetService<ISafeHttpNotify>(false);
                    if (http != null)
                        http.safeHttpNotify(url);
                    
                }
            }

            // The link opens on every click, whether or not the click was already recorded.
            Tools.openBrowser(ad.link);
        }
    }
}

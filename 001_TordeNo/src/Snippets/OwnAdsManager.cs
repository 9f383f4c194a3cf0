using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
    //! One of the maker's other games, as an own ad shows it.
    public class AdElement
    {
        public int gameID;
        public string image;
        public string link;
        /// <summary>
        /// The texture is not saved with the config.
        /// </summary>
        [XmlIgnore]
        public Texture2D tex;

        public string getImageFile()
        {
            // For example, gameID 42 gives "ownad_0042.bin".
            return string.Format("ownad_{0:0000}.bin", gameID);
        }
    }

    //! What own ads keep between runs, saved with GameConfig.
    public class OwnAdsConfig
    {
        public List<AdElement> ads = new List<AdElement>();
        public List<int> clickedGames = new List<int>();
    }

    //! Asks the server which of the maker's other games to advertise, keeps their pictures and picks the one to show.
    class OwnAdsManager
    {
        public int gameID;

        static OwnAdsConfig cfg { get { return TordeNo.g.cfg.ownAdsConfig; } }

        public void reloadOwnAdInformation(int _gameID, string country)
        {
            gameID = _gameID;
            downloadAdList(country);
        }

        async void downloadAdList(string country)
        {
            byte[] data = await DownloadHelper.GET(string.Format("{0}ads/ownAds/list.php?g={1}&co={2}", TordeNo.Networking.NetThread.serverAddress, gameID, country));
            KMLTree tree = KMLTree.createKMLTree(data);
            if (tree == null)
                return;

            List<AdElement> ads = new List<AdElement>();
            foreach (KMLTree node in tree.findAll("ad"))
            {
                AdElement ad = new AdElement { gameID = node.getInt("id", -1), image = node.getString("img", ""), link = node.getString("link", "") };
                // Skips entries lacking an id, image or link, as well as this game's own ad.
                if (ad.gameID == -1 || ad.gameID == gameID || ad.image == "" || ad.link == "")
                    continue;
                ads.Add(ad);
                // A picture already on disk is not fetched again. The list is stored without
                // waiting for downloads, and getAdToShow skips ads whose picture is missing.
                if (!FileIO.localFileExists(ad.getImageFile()))
                    downloadImage(ad);
            }
            // A reply that does not parse leaves the previous list in place.
            cfg.ads = ads;
        }

        async void downloadImage(AdElement ad)
        {
            byte[] data = await DownloadHelper.GET(TordeNo.Networking.NetThread.serverAddress + "ads/ownAds/img/" + ad.image);
            // A failed or empty download writes nothing, so that ad cannot be shown until a later
            // list reload fetches its picture.
            if (data != null && data.Length > 0)
                FileIO.writeLocalFile(ad.getImageFile(), new MemoryStream(data));
        }

        //! A game not clicked yet whose picture is here, at random; null if there is none.
        public AdElement getAdToShow()
        {
            List<AdElement> ready = cfg.ads.FindAll(ad => !cfg.clickedGames.Contains(ad.gameID) && FileIO.localFileExists(ad.getImageFile()));
            if (ready.Count == 0)
                return null;
            return ready[cpp.randBetween(0, ready.Count)];
        }

        public void processClick(AdElement ad)
        {
            // Each game is recorded once, and getAdToShow never offers a clicked game again.
            if (!cfg.clickedGames.Contains(ad.gameID))
                cfg.clickedGames.Add(ad.gameID);
            Tools.openBrowser(ad.link);
        }
    }
}

/*
 * Serves the maker's own ads as a source of interstitials: fetch picks an ad that is ready, and
 * show loads its saved picture and passes it to OwnAdsRenderer.
 */
namespace Snippets
{
    //! Interstitials of the maker's own games ("o" in the interstitial order), shown by OwnAdsRenderer.
    class OwnAdsIntManager : IntAdImplementation
    {
        AdElement nextAd;
        FetchStatus status = FetchStatus.Initializing;

        public override string getShortName()
        {
            return "o";
        }

        public override FetchStatus getFetchStatus()
        {
            return status;
        }

        public override void fetch()
        {
            nextAd = TordeNo.g.ownAds.getAdToShow();
            // NoAd means no unclicked game has its picture saved yet.
            status = nextAd == null ? FetchStatus.NoAd : FetchStatus.Fetched;
        }

        /// <summary>
        /// Runs after a fetch that ended in Fetched, so nextAd is set.
        /// </summary>
        public override void show(bool isExitAd)
        {
            nextAd.tex = Tools.safeLoadFromStream(FileIO.readLocalFile(nextAd.getImageFile()));
            TordeNo.OwnAdsRenderer.startDisplayAd(nextAd, isExitAd);
            status = FetchStatus.Dismissed;
        }
    }
}

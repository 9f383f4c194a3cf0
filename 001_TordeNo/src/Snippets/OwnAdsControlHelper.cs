/*
 * Handles input for a full-screen own ad: each Update takes either a pending back press or the
 * option the menu reports, and acts on it. Subclasses supply the drawing, the back sound and the
 * way the ad is closed.
 */
using TordeNo;

namespace Snippets
{
    //! An own ad on the whole screen: "try" opens the game advertised, "moreGames" the maker's games, "back" closes it and "exit" the app.
    abstract class OwnAdsControlHelper
    {
        protected static int adShownCount;
        protected AdElement ad;
        protected bool isExitAd;

        protected abstract void playBackSound();

        protected abstract void dismissAd();

        public abstract void Draw(TordeNoTime gt);

        public void Update(TordeNoTime gt)
        {
            string option;
            if (g.backPressed)
            {
                // Clearing the flag uses up the press, so the same press is not handled again on a
                // later frame.
                g.backPressed = false;
                option = "back";
            }
            else if (!MenuGenerator.RtUpdate(out option))
                return;

            switch (option)
            {
                case "try":
                    // The ad is closed first; processClick then records the game so that
                    // getAdToShow no longer offers it, and opens its link.
                    dismissAd();
                    g.ownAds.processClick(ad);
                    break;

                case "moreGames":
                    dismissAd();
                    Tools.openOurGames("ownAds", g.ownAds.gameID, g.cfg.onlineID);
                    break;

                case "back":
                    // Only the back option plays a sound.
                    playBackSound();
                    dismissAd();
                    break;

                case "exit":
                    dismissAd();
                    g.mainFSM.Exit();
                    break;
            }
        }
    }
}

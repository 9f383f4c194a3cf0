/*
 * Screen for getting free cash through in-app purchases. Any button id starting with "purchase_"
 * is handed to IngameMenuPopup.processPurchaseInApp, and back closes the menu.
 */
using System;
using Snippets;

namespace TordeNo.Menu
{
    internal class MenuFreeCash : GenericMenu
    {
        public override void Initialize()
        {
        }

        public override void Update(TordeNoTime gameTime)
        {
            if (g.backPressed)
            {
                g.backPressed = false;
                g.menuManager.back();
                Sound.playSfx(Sound.back);
            }

            string retVal;

            if (MenuGenerator.RtUpdate(out retVal))
            {
                if (retVal.StartsWith("purchase_"))
                {
                    IngameMenuPopup.processPurchaseInApp(retVal);
                    // Returning here skips base.Update for the frame in which a purchase starts.
                    return;
                }

                if (retVal == "back")
                {
                    // The flag is read at the top of the next Update, which pops the menu and
                    // plays the back sound.
                    g.backPressed = true;
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground();

            MenuGenerator.RtDraw();

            IngameMenuPopup.inAppDraw(2);
        }
    }
}

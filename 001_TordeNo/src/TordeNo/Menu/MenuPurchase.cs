/*
 * Shows the in-app purchase popup as a full menu. Update leaves on back and hands any "purchase_"
 * key to IngameMenuPopup.processPurchaseInApp, and Draw renders the popup content with
 * IngameMenuPopup.inAppDraw(2).
 */
using System;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo.Menu
{
    class MenuPurchase : GenericMenu
    {
        public override void Initialize ()
        {
        }

        public override void Update (TordeNoTime gameTime)
        {
            if (g.backPressed)
            {
                g.backPressed = false;
                g.menuManager.back ();
                Sound.playSfx (Sound.back);
            }

            string clickKey;
            if (MenuGenerator.RtUpdate(out clickKey))
            {
                // A purchase click returns before base.Update, so the base menu update is skipped
                // on that frame.
                if (clickKey.StartsWith ("purchase_")) {
                    IngameMenuPopup.processPurchaseInApp (clickKey);
                    return;
                }

                switch (clickKey)
                {
                    case "back":
                        g.backPressed = true;
                        break;
                }
            }

            base.Update (gameTime);
        }

        public override void Draw (TordeNoTime gt)
        {
            MenuMain.drawBackground ();
            MenuGenerator.RtDraw ();
            IngameMenuPopup.inAppDraw (2);
        }
    }
}

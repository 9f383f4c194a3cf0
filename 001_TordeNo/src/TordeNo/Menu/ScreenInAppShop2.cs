/*
 * Shows the second shop, a single column of rows for cash, ad removal and unlock-all, and turns a
 * tap into a store purchase. MenuPreStart opens this screen when an aid cannot be afforded. Each
 * row is an invisible button keyed "purchase_" plus an id. processPurchaseInApp reads that key
 * back and may consume an earlier purchase before buying again.
 */
using System;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo.Menu
{
    internal class MenuInAppShop2 : GenericMenu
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

            string clickKey;
            if (MenuGenerator.RtUpdate(out clickKey))
            {
                if (clickKey.StartsWith("purchase_"))
                {
                    processPurchaseInApp(clickKey);
                }
                if (clickKey == "back")
                {
                    g.backPressed = true;
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// After the nine-character prefix is stripped, the code is first resolved with
        /// getFirstAvailableOf. If that finds nothing, the code is looked up directly as an in-app
        /// id. An unknown id returns false; a known one has its previous purchase consumed so the
        /// product can be bought again. The purchase is then requested and the menu closed.
        /// </summary>
        public static bool processPurchaseInApp(string option)
        {
            Sound.playSfx(Sound.accept);
            var code = option.Substring(9);

            var productID = g.inAppManager.getFirstAvailableOf(code);

            if (productID == null)
            {
                var iip = g.inAppManager.getInAppByID(code);
                if (iip == null)
                {
                    return false;
                }
                productID = iip.productID;
                g.inAppManager.consumePurchase(productID);
            }

            if (productID != null)
            {
                g.purchasingItem = true;
                g.inAppManager.purchaseProduct(productID);
                g.menuManager.back();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Consumable rows look up the product by its own id, others through getFirstAvailableOf. A
        /// row with no product info is not drawn and gets no button. Each row is 680 pixels wide
        /// and centred.
        /// </summary>
        void renderShop2Button(int y, string inAppID, bool isConsumable = false)
        {
            Rectangle rect = MenuGfx.optionHolder;

            InAppInfo iip;
            if (isConsumable)
            {
                iip = g.inAppManager.getInAppByID(inAppID);
            }
            else
            {
                iip = g.inAppManager.getInAppByID(g.inAppManager.getFirstAvailableOf(inAppID));
            }
            if (iip == null)
                return;

            int x;
            x = g.guiWidth / 2;
            Rectangle rect2 = new Rectangle(x, y, 680, rect.Height);
            rect2.X -= rect2.Width / 2;

            g.spriteBatch.Draw(g.img.menuTexture, rect2, rect, Color.White);

            {
                string pqDescription = g.inAppManager.getInfoFromManualProductList(iip.productID).description;
                g.menuFont.print(g.spriteBatch, x - 310, y + 15, pqDescription);
            }

            {
                string str = iip.formattedPrice;
                // The currency code is appended only when the font can print every character of
                // the formatted price and a code exists.
                if (g.menuFont.allCharactersPrintable(str) && iip.currencyCode != null)
                {
                    str = str + " " + iip.currencyCode;
                }
                g.menuFont.print(g.spriteBatch, x + 310, y + 15, str, PrintFlags.RightAlign);
            }
            Gui.InvisibleButton.place("purchase_" + inAppID, rect2.X, rect2.Y, rect2.Width, rect2.Height);
        }

        void renderOptions()
        {
            MenuGfx.addBackButton("back", 10, 90);
            const int y0 = 240;
            const int height = 62;

            GTools.drawMenuBase("shop", -16);

            // Rows keep fixed slots 62 pixels apart from y=178, so a hidden row leaves a gap. The
            // ad and unlock rows disappear once g.cfg records their purchase.
            if (pcfg.cashIsConsumable)
            {
                renderShop2Button(y0 - height, "ccash50", true);
            }
            if (pcfg.cashIsConsumable)
            {
                renderShop2Button(y0, "ccash250", true);
            }
            if (!g.cfg.noAdvertsPurchased)
            {
                renderShop2Button(y0 + height, "removeads", false);
            }
            if (!g.cfg.allUnlockedPurchased)
            {
                renderShop2Button(y0 + height * 2, "unlockall", false);
            }

            IngameMenu.drawBottomInfo(2);
        }

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground();
            MenuGenerator.RtDraw();
            renderOptions();
        }
    }
}

/*
 * Lists the cash packs in a two-column grid and starts a store purchase when one is tapped.
 * renderOptions places an invisible button keyed "purchase_" plus the pack code over each pack the
 * store reports. Update passes that key to processPurchaseInApp, which strips the prefix, asks
 * g.inAppManager for a product, and leaves the menu once the purchase is requested.
 */
using System;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo.Menu
{
    internal class MenuInAppShop : GenericMenu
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
        /// Pack codes in display order. The part after the four-letter prefix is drawn as the
        /// amount, e.g. "cash110" shows 110.
        /// </summary>
        static string[] inAppCodes = {
            "cash50",
            "cash110",
            "cash175",
            "cash250",
            "cash500",
        };
        /// <summary>
        /// Substring(9) removes the "purchase_" prefix, so "purchase_cash250" becomes "cash250".
        /// When getFirstAvailableOf returns null, nothing is bought and false is returned, though
        /// the accept sound has already played.
        /// </summary>
        public static bool processPurchaseInApp(string option)
        {
            Sound.playSfx(Sound.accept);
            var code = option.Substring(9);

            var productID = g.inAppManager.getFirstAvailableOf(code);
            if (productID != null)
            {
                g.purchasingItem = true;
                g.inAppManager.purchaseProduct(productID);
                g.menuManager.back();
                return true;
            }
            return false;
        }

        void renderOptions()
        {
            Rectangle rect = MenuGfx.optionHolder;
            int width = rect.Width;

            MenuGfx.addBackButton("back", 10, 90);
            const int y0 = 180;
            const int height = 62;

            GTools.drawMenuBase("shop", -16);

            // Position comes from the index, not from the number of packs shown, so a pack the
            // store does not report leaves an empty cell. Index 3, for example, goes in the right
            // column of the second row at y=242.
            for (int n = 0; n < inAppCodes.Length; n++)
            {
                string code = inAppCodes[n];

                InAppInfo iip = g.inAppManager.getInAppByID(g.inAppManager.getFirstAvailableOf(code));
                if (iip == null)
                    continue;

                int x;
                x = g.guiWidth / 4;
                if (n % 2 == 1)
                {
                    x = g.guiWidth * 3 / 4;
                }
                int y = y0 + (n / 2) * height;
                g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x - width / 2, y), rect, Color.White);

                {
                    string str = code.Substring(4);
                    g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x - 60, y + 8), MenuGfx.cashIcon, Color.White);
                    g.menuFont.print(g.spriteBatch, x - 50, y + 15, str, PrintFlags.RightAlign);
                }
                {
                    string str = iip.formattedPrice;
                    g.menuFont.print(g.spriteBatch, x + 90, y + 15, str, PrintFlags.RightAlign);
                }
                Rectangle rect2 = new Rectangle(x - width / 2, y, rect.Width, rect.Height - 8);
                Gui.InvisibleButton.place("purchase_" + code, rect2.X, rect2.Y, rect2.Width, rect2.Height);
            }
            IngameMenu.drawBottomInfo(0);
        }

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground();
            MenuGenerator.RtDraw();
            renderOptions();
        }
    }
}

/*
 * Runs the in-game shop popups: short message screens for coin conversion, maxed health or armor
 * and lack of money, plus a store page that lists in-app products. Each frame, drawPopupMenu
 * renders the screen for the given popup type and places named buttons. updatePopupMenu then reads
 * back the name of any button chosen through MenuGenerator.RtUpdate. Names starting with
 * "purchase_" carry a product ID and go to processPurchaseInApp, which starts the store purchase
 * and leaves the menu. Product data and prices come from g.inAppManager.
 */
using TordeNo.Gui;
using TordeNo.Networking;
using Snippets;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TordeNo
{
    static class IngameMenuPopup
    {
        // -- General purpose popup menus --

        /// <summary> Update the current popup menu, return true if it's closed. </summary>
        public static bool updatePopupMenu(IngameMenuPopupType type)
        {
            string option;
            // False is returned right after any option handled below. True is returned only when
            // nothing was selected or the option matches none of the names.
            if (MenuGenerator.RtUpdate(out option))
            {
                if (option.StartsWith("purchase_"))
                {
                    processPurchaseInApp(option);
                    return false;
                }
                switch (option)
                {
                    case "dismissMessage":
                        Sound.playSfx(Sound.back);
                        return false;

                    // Trades 1 unit of money for 100 in-game coins, matching the "1 = 100" line
                    // drawn by convertCashDraw, and counts the trade toward the cash-conversion
                    // trophy.
                    case "convertCoins":
                        MoneyManager.spend(new Price(0, 1));    // 0 coins, 1 money
                        MoneyManager.receiveIngameCoins(100);
                        TrophyManager.updatePicks(TrophyType.Convert50Cash, 1, true);
                        Sound.playSfx(Sound.accept);
                        return false;

                    case "back":
                        Sound.playSfx(Sound.back);
                        return false;
                }
            }
            // Reached when RtUpdate reports no selection or an option not listed in the switch.
            return true;
        }


        /// <summary> Draw current popup menu. </summary>
        public static void drawPopupMenu(IngameMenuPopupType type)
        {
            // Popup types without a case here draw nothing.
            switch (type)
            {
                case IngameMenuPopupType.ConvertCash:
                    convertCashDraw();
                    break;

                case IngameMenuPopupType.FullHealth:
                    fullHealthDraw();
                    break;

                case IngameMenuPopupType.FullArmor:
                    fullArmorDraw();
                    break;

                case IngameMenuPopupType.InAppPurchase:
                    inAppDraw();
                    break;

                case IngameMenuPopupType.NoMoney:
                    noMoneyDraw();
                    break;
            }
        }

        private static void convertCashDraw()
        {
            GTools.drawMenuBase("shop", -16);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 160, g.t("notEnoughCoins"), PrintFlags.Centered);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 190, g.t("convertCash"), PrintFlags.Centered);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 220, "1 ▼  =  100  ▲ ", PrintFlags.Centered);
            OptionButton.drawButton("convertCoins", g.yes, g.guiWidth / 4, 270);
            OptionButton.drawButton("dismissMessage", g.no, g.guiWidth * 3 / 4, 270);
            IngameMenu.drawBottomInfo(0);
        }

        private static void fullHealthDraw()
        {
            GTools.drawMenuBase("shop", -16);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 180, g.t("healthMaxed"), PrintFlags.Centered);
            OptionButton.drawButton("dismissMessage", "OK", g.guiWidth / 2, 270);
            IngameMenu.drawBottomInfo(0);
        }

        private static void fullArmorDraw()
        {
            GTools.drawMenuBase("shop", -16);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 180, g.t("armorMaxed"), PrintFlags.Centered);
            OptionButton.drawButton("dismissMessage", "OK", g.guiWidth / 2, 270);
            IngameMenu.drawBottomInfo(0);
        }

        private static void noMoneyDraw()
        {
            GTools.drawMenuBase("shop", -16);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 180, g.t("notEnoughMoney"), PrintFlags.Centered);
            OptionButton.drawButton("dismissMessage", "OK", g.guiWidth / 2, 270);
            IngameMenu.drawBottomInfo(0);
        }



        // -- Can process InAppBuy in game. --

        public static bool processPurchaseInApp(string option)
        {
            Sound.playSfx(Sound.accept);
            // Strips the prefix so the rest is the product ID; for example, "purchase_ccash50"
            // gives "ccash50".
            var inapp = option.Substring("purchase_".Length);
            var firstProductId = g.inAppManager.getFirstAvailableOf(inapp);
            // When no variant is available, the product is looked up directly by ID and its
            // earlier purchase is consumed before buying again. An unknown ID returns false.
            if (firstProductId == null)
            {
                var inappInfo = g.inAppManager.getInAppByID(inapp);
                if (inappInfo == null)
                    return false;
                firstProductId = inappInfo.productID;
                g.inAppManager.consumePurchase(firstProductId);
            }
            if (firstProductId != null)
            {
                // Marks a purchase as in progress, hands the product to the store and pops this
                // menu, returning true.
                g.purchasingItem = true;
                g.inAppManager.purchaseProduct(firstProductId);
                g.menuManager.back();
                return true;
            }
            return false;
        }

        public static void inAppDraw(int bottomInfoValue = 0)
        {
            // Every call uses the single-column Android layout.
            IngameMenuPopup.inAppDrawAndroid(bottomInfoValue);
        }

        /// <summary>
        /// Product codes for the two-column layout below; everything after the first four
        /// characters is shown as the amount.
        /// </summary>
        static string[] inAppCodes = { "cash50", "cash110", "cash175", "cash250", "cash500" };
        private static void inAppDrawWP8(int bottomInfoValue = 0)
        {
            var holder = MenuGfx.optionHolder;
            var w = holder.Width;
            MenuGfx.addBackButton("back", 10, 90);
            var startY = 180;
            var ySeparation = 62;
            GTools.drawMenuBase("shop", -16);

            for (int i = 0; i < inAppCodes.Length; i++)
            {
                string code = inAppCodes[i];
                var inapp = g.inAppManager.getInAppByID(g.inAppManager.getFirstAvailableOf(code));
                // A missing product is skipped but keeps its grid slot, which leaves a gap.
                if (inapp == null)
                    continue;
                int x = g.guiWidth / 4;
                // Even indexes go in the left column at a quarter of the width and odd ones in the
                // right column at three quarters, while i / 2 picks the row; for example, i = 3
                // lands at x = 3/4 width, y = 180 + 62 = 242.
                if ((i & 1) == 1)
                    x = g.guiWidth * 3 / 4;
                int y = startY + i / 2 * ySeparation;
                g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x - w / 2, y), holder, Color.White);

                // Drops the first four characters, so "cash110" shows as "110".
                string title = code.Substring(4);
                g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x - 60, y + 8), MenuGfx.cashIcon, Color.White);
                g.menuFont.print(g.spriteBatch, x - 50, y + 15, title, PrintFlags.RightAlign);
                title = IngameMenuPopup.fixFormattedPrice(inapp.formattedPrice);
                g.menuFont.print(g.spriteBatch, x + 90, y + 15, title, PrintFlags.RightAlign);

                // The hit area covers the holder minus its bottom 8 pixels, and its name routes a
                // tap through updatePopupMenu to processPurchaseInApp.
                InvisibleButton.place("purchase_" + code, x - w / 2, y, holder.Width, holder.Height - 8, false);
            }
            IngameMenu.drawBottomInfo(bottomInfoValue);
        }

        private static void inAppDrawAndroid(int bottomInfoValue = 0)
        {
            var holder = MenuGfx.optionHolder;
            MenuGfx.addBackButton("back", 10, 90);
            GTools.drawMenuBase("shop", -16);
            // Rows sit at fixed heights 178, 240, 302 and 364, so a hidden row leaves an empty
            // slot rather than moving later rows up.
            int startY = 240;
            int gap = 62;

            // Cash packs appear only when pcfg.cashIsConsumable is set.
            if (pcfg.cashIsConsumable)
                renderShop2Button(startY - gap, "ccash50", true);
            if (pcfg.cashIsConsumable)
                renderShop2Button(startY, "ccash250", true);

            // Ad removal and unlock-all disappear once g.cfg records them as bought.
            if (g.cfg.noAdvertsPurchased == false)
                renderShop2Button(startY + gap, "removeads");
            if (g.cfg.allUnlockedPurchased == false)
                renderShop2Button(startY + 2 * gap, "unlockall");

            IngameMenu.drawBottomInfo(bottomInfoValue);
        }

        private static void renderShop2Button(int y, string inAppID, bool isConsumable = false)
        {
            Snippets.InAppInfo inapp;
            // Consumables are looked up by their exact ID and other items through
            // getFirstAvailableOf; nothing is drawn when the product is unknown.
            if (isConsumable)
                inapp = g.inAppManager.getInAppByID(inAppID);
            else
                inapp = g.inAppManager.getInAppByID(g.inAppManager.getFirstAvailableOf(inAppID));
            if (inapp == null)
                return;
            int xConst = g.guiWidth / 2;
            var holder = MenuGfx.optionHolder;

            // The row is 680 pixels wide and centred, so X becomes guiWidth / 2 - 340, and the
            // texts below are inset 30 pixels from each edge.
            var rect = new Rectangle(xConst, y, 680, holder.Height);
            rect.X -= rect.Width / 2;

            g.spriteBatch.Draw(g.img.menuTexture, rect, holder, Color.White);

            // The label comes from the manual product list's description, not from the store's own
            // product data.
            string title = g.inAppManager.getInfoFromManualProductList(inapp.productID).description;
            g.menuFont.print(g.spriteBatch, xConst - 310, y + 15, title);
            title = inapp.formattedPrice;
            // The currency code is appended only when the font can print every character of the
            // store's price string.
            if (g.menuFont.allCharactersPrintable(title) && inapp.currencyCode != null)
                title = title + " " + inapp.currencyCode;
            g.menuFont.print(g.spriteBatch, xConst + 310, y + 15, title, PrintFlags.RightAlign);


            // The button covers the whole row, and its name carries the product ID for
            // processPurchaseInApp.
            InvisibleButton.place("purchase_" + inAppID, rect.X, rect.Y, rect.Width, rect.Height, false);
        }

        private static string fixFormattedPrice(string price)
        {
            // Replaces each character below 32 or above 127 with a space and keeps the length; for
            // example, "0,99 €" becomes "0,99  ".
            var characters = price.ToCharArray();
            string result = "";
            for (int i = 0; i < price.Length; i++)
            {
                string code = characters[i].ToString();
                if (characters[i] < 32 || characters[i] > 127)
                    code = " ";
                result += code;
            }
            return result;
        }
    }
}

/*
 * Decides how many bricks carry a diamond prize, picks sprite-sheet cells for an animated diamond,
 * and drives two modal screens: boost selection and diamond purchase. Each screen pairs a render
 * method, which draws art and places named invisible buttons, with an update method that reads the
 * pressed name back through MenuGenerator.RtUpdate. The button names placed while drawing must
 * therefore match the strings the update methods test. Boost choices either spend diamonds through
 * CurrencyManager or switch to the purchase screen, recording the reason in g.notEnoughDiamonds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using Snippets;

namespace TordeNo
{
    static class DiamondTools
    {
        /// <summary>
        /// Marks up to four bricks in g.brickContainer with the '*' prize. The count shrinks as the
        /// player's game diamonds grow, and the bricks that get a prize are picked at random.
        /// </summary>
        public static void addRandomDiamonds(int brickCount)
        {
            float factor;
            if (CurrencyManager.getGameDiamonds() < 15)
            {
                factor = 1f;
            }
            else if (CurrencyManager.getGameDiamonds() < 30)
            {
                factor = 0.666f;
            }
            else if (CurrencyManager.getGameDiamonds() < 45)
            {
                factor = 0.5f;
            }
            else
            {
                factor = 0.333f;
            }
            // brickCount / 25 is integer division before the factor, so 49 bricks give 1. Example:
            // 100 bricks with 20 game diamonds gives 4 * 0.666 = 2.664, which truncates to 2.
            int maxDiamonds = (int)((brickCount / 25) * factor);
            if (maxDiamonds < 2)
            {
                maxDiamonds = 2;
            }
            // The random multiplier of 1 to 1.75 turns the minimum of 2 into 2 or 3. The cap then
            // limits the result to 4, and more than 133 game diamonds forces it to 1.
            maxDiamonds = (int)(maxDiamonds * cpp.fRandBetween(1f, 1.75f));
            if (maxDiamonds > 4)
            {
                maxDiamonds = 4;
            }
            if (CurrencyManager.getGameDiamonds() > 133)
            {
                maxDiamonds = 1;
            }

            // Candidates come from the live brick list, not from brickCount, so an empty list
            // places nothing.
            int nBricks = g.brickContainer.brickList.Count;
            if (nBricks == 0)
            {
                return;
            }

            for (int i = 0; i < maxDiamonds; i++)
            {
                int rnd, index;
                // Each pass scans the whole list circularly from a random start, and the modulo
                // keeps the index in range. Bricks that already hold a prize, or that take more
                // than one hit, are skipped. A pass that finds no eligible brick places nothing,
                // so fewer than maxDiamonds prizes can result.
                rnd = cpp.randBetween(0, nBricks);
                for (int j=0; j<nBricks; j++)
                {
                    index = (j + rnd) % nBricks;
                    Brick b = g.brickContainer.brickList[index];
                    if (b.premi != 0)
                    {
                        continue;
                    }
                    if (b.life > 1)
                    {
                        continue;
                    }
                    b.premi = '*';
                    break;
                }
            }
        }

        // returns a rectangle of the texture where a diamond with hue is drawn.
        public static Rectangle getDiamondRectangle(int hue = -1)
        {
            // With no hue given, the hue cycles through 0..359 once every 1440 ms, which animates
            // the diamond's colour. The hue must be non-negative for the cell maths below.
            if (hue == -1)
            {
                hue = g.tordeNoTime.totalMilis / 4 % 360;
            }
            // The sheet holds 16 cells of 64x32 per row, one per hue. Example: hue 100 gives
            // column 4 and row 6, so the rectangle is (256, 192, 64, 32).
            int x = hue % 16;
            int y = hue / 16;
            return new Rectangle(x*64, y*32, 64, 32);
        }

        public static void renderRemainingDiamonds()
        {
            // Draws the animated diamond in the top-left corner with the player's total diamond
            // count beside it.
            Rectangle r = DiamondTools.getDiamondRectangle();
            g.spriteBatch.Draw(g.megapower, new Rectangle(10, 4, 80, 40), r, Color.White);
            int ndiamonds = CurrencyManager.getTotalDiamonds();
            g.ingameFont.setScale(1f, 1f);
            g.ingameFont.setDefaultColor(Color.Yellow);
            string str = string.Format("{0}", ndiamonds);
            g.ingameFont.withMaxWidth(90).print(g.spriteBatch, 100, 10, str, PrintFlags.IngameFontFlags);
            // Leaves the font at 2x scale, the same value the purchase screen's header restores
            // after drawing.
            g.ingameFont.setScale(2f, 2f);
        }

        /// <summary>
        /// Maps a purchased product name to a diamond count by prefix. The trailing dot keeps
        /// "dia5000.x" from matching "dia500.". The accept sound plays only for a successful
        /// purchase whose prefix matched.
        /// </summary>
        static void purchaseDiamondsCallback(string inAppName, bool success)
        {
            int nDiamonds = 0;

            if (success)
            {
                if (inAppName.StartsWith("dia500."))
                {
                    nDiamonds = 500;
                }
                else if (inAppName.StartsWith("dia1000."))
                {
                    nDiamonds = 1000;
                }
                else if (inAppName.StartsWith("dia2500."))
                {
                    nDiamonds = 2500;
                }
                else if (inAppName.StartsWith("dia5000."))
                {
                    nDiamonds = 5000;
                }
                else if (inAppName.StartsWith("dia10000."))
                {
                    nDiamonds = 10000;
                }
            }

            if (nDiamonds == 0)
            {
                return;
            }
            Sound.playSfx(Sound.accept);
        }
        public static void updatePurchaseDiamondsMessage()
        {
            // A back request returns to the boost screen. The "back" button below only sets the
            // flag, so it is handled on the next update.
            if (g.backPressed)
            {
                Sound.playSfx(Sound.sndGeneric);
                g.game.setGameMode(GameStatus.ShowBoostMode);
                g.backPressed = false;
            }


            string menuAction;
            if (!MenuGenerator.RtUpdate(out menuAction))
            {
                return;
            }
            // Any action starting with "dia" is a product id placed by drawInApp. It starts the
            // store purchase and leaves the purchase screen at once.
            if (menuAction.StartsWith("dia"))
            {
                g.inAppManager.purchaseProduct(menuAction);
                g.game.setGameMode(GameStatus.ShowBoostMode);
            }
            if (menuAction == "back")
            {
                g.backPressed = true;
            }
        }

        /// <summary>
        /// Draws one product row and returns false when the store has no info for the product, so
        /// the caller does not advance to the next row. The invisible button is named after the
        /// product id.
        /// </summary>
        static bool drawInApp(int x, int y, string name, int nDiamonds)
        {
            // trata de dibujar un boton de compra.
            bool res = false;
            PrintFlags pf = PrintFlags.IngameFontFlags;

            InAppInfo info = g.inAppManager.getInAppByID(name);
            if (info == null)
            {
                return false;
            }

            Rectangle rect = getDiamondRectangle();

            // Background box
            Rectangle r = new Rectangle(32, y - 6, 408, 72);
            g.spriteBatch.Draw(g.menuButton, r, Color.White);
            Gui.InvisibleButton.place(name, r.X, r.Y, r.Width, r.Height, res);

            // Diamond image
            g.spriteBatch.Draw(g.megapower, new Rectangle(55, y + 15, 60, 30), rect, Color.White);

            // x xxxxxxx
            g.ingameFont.setScale(0.85f);
            g.ingameFont.setDefaultColor(Color.Black);
            g.ingameFont.print(g.spriteBatch, 118, y + 13, "x", pf);

            g.ingameFont.print(g.spriteBatch, 140, y + 16, string.Format("{0}", nDiamonds), pf);

            // Right text
            string priceLocalCurrency = info.formattedPrice;
            // If the default font cannot draw every character of the store's price string, for
            // example a currency symbol, the currency code is appended so the price still reads.
            if (!g.defaultFont.allCharactersPrintable(priceLocalCurrency) && !string.IsNullOrWhiteSpace(info.currencyCode))
            {
                priceLocalCurrency = string.Format("{0} {1}", info.formattedPrice, info.currencyCode);
            }

            g.ingameFont.setScale(1.2f);
            // The price is right-aligned at x 420 and limited to 170 px wide, so long localized
            // prices shrink rather than overflowing the row.
            g.ingameFont.withMaxWidth(170f).print(g.spriteBatch, 400 + 20, y + 10, priceLocalCurrency, pf | PrintFlags.RightAlign);

            return true;
        }

        public static void renderPurchaseDiamondsMessage(bool notEnoughDiamonds)
        {
            int y = 220;
            int yinc = 100;

            // Set on every frame, which keeps the diamond display timer topped up while this
            // screen is open.
            g.showDiamondsTime = 2f;

            MenuGenerator.RtDraw();
            RectangleDrawer.draw(g.spriteBatch, new Rectangle(0, 0, g.guiWidth, g.guiHeight), new Color(0, 0, 0, 160));


            /* HEADER */
            if (notEnoughDiamonds)
            {
                g.ingameFont.setScale(1.5f, 2f);
                // The header is itself a "back" button, so tapping it leaves the screen.
                Gui.Button1.drawButton("back", "NOT ENOUGH DIAMONDS", g.spriteBatch, g.guiWidth / 2, 140, 450);
                g.ingameFont.setScale(2f, 2f);
            }


            /* BUTTONS */
            int currentY = y;
            // Rows are stacked 100 px apart from y 220, and only products the store offers take a
            // row. Example: if only dia1000 and dia5000 exist, they are drawn at 220 and 320.
            string inAppName = g.inAppManager.getFirstAvailableOf("dia500");
            if (inAppName != null && drawInApp(40, currentY, inAppName, 500)) { currentY += yinc; }

            inAppName = g.inAppManager.getFirstAvailableOf("dia1000");
            if (inAppName != null && drawInApp(40, currentY, inAppName, 1000)) { currentY += yinc; }

            inAppName = g.inAppManager.getFirstAvailableOf("dia2500");
            if (inAppName != null && drawInApp(40, currentY, inAppName, 2500)) { currentY += yinc; }

            inAppName = g.inAppManager.getFirstAvailableOf("dia5000");
            if (inAppName != null && drawInApp(40, currentY, inAppName, 5000)) { currentY += yinc; }

            inAppName = g.inAppManager.getFirstAvailableOf("dia10000");
            if (inAppName != null && drawInApp(40, currentY, inAppName, 10000)) { currentY += yinc; }

            // currentY unchanged means no row was drawn. Three stacked "back" buttons then spell
            // out the message and also act as the way out.
            if (currentY == y)
            {
                // no products available
                Gui.Button1.drawButton("back", "PURCHASES NOT", g.spriteBatch, g.guiWidth / 2, 440, 480);
                Gui.Button1.drawButton("back", "AVAILABLE", g.spriteBatch, g.guiWidth / 2, 440 + 50, 480);
                Gui.Button1.drawButton("back", "TRY LATER", g.spriteBatch, g.guiWidth / 2, 440 + 50 + 50, 480);
            }
        }

        public static void updateSelectBoostMessage()
        {
            if (g.backPressed)
            {
                Sound.playSfx(Sound.sndGeneric);
                g.game.setGameMode(GameStatus.PlayingMode);
                g.backPressed = false;
            }

            string menuAction;
            if (!MenuGenerator.RtUpdate(out menuAction))
            {
                return;
            }

            switch (menuAction)
            {
                // Opening the store from here clears notEnoughDiamonds, so the purchase screen
                // shows no shortage header.
                case "buy":
                    {
                        Sound.playSfx(Sound.accept);
                        g.game.setGameMode(GameStatus.PurchaseDiamondsMode);
                        g.notEnoughDiamonds = false;
                        TrackerManager.trackEvent("buy_d", "buy", g.partida.level.ToString());
                    }
                    break;

                // Skipping the boost sets startingBoost to -1 and clears pause mode before play
                // resumes.
                case "noBoost":
                    {
                        Sound.playSfx(Sound.sndGeneric);
                        g.partida.pauseMode = false;
                        g.partida.startingBoost = -1;
                        g.game.setGameMode(GameStatus.PlayingMode);
                        TrackerManager.trackEvent("buy_d", "no_boost", g.partida.level.ToString());
                    }
                    break;

                case "option0":
                    {
                        Sound.playSfx(Sound.accept);
                        // Costs: option0 costs 50 diamonds and option1 and option2 cost 25 each.
                        // These match the 50x and 25x labels drawn in renderSelectBoostMessage.
                        // With 40 diamonds, option0 goes to the purchase screen with the shortage
                        // flag while option1 succeeds.
                        if (CurrencyManager.getTotalDiamonds() >= 50)
                        {
                            CurrencyManager.consumeDiamonds(50);
                            g.partida.startingBoost = 0;
                            g.game.setGameMode(GameStatus.PlayingMode);
                            TrackerManager.trackEvent("buy_d", "got_0", g.partida.level.ToString());
                        }
                        else
                        {
                            g.game.setGameMode(GameStatus.PurchaseDiamondsMode);
                            g.notEnoughDiamonds = true;
                            TrackerManager.trackEvent("buy_d", "not_enough", g.partida.level.ToString());
                        }
                    }
                    break;

                case "option1":
                    {
                        Sound.playSfx(Sound.accept);
                        if (CurrencyManager.getTotalDiamonds() >= 25)
                        {
                            CurrencyManager.consumeDiamonds(25);
                            g.partida.startingBoost = 1;
                            g.game.setGameMode(GameStatus.PlayingMode);
                            TrackerManager.trackEvent("buy_d", "got_1", g.partida.level.ToString());
                        }
                        else
                        {
                            g.game.setGameMode(GameStatus.PurchaseDiamondsMode);
                            g.notEnoughDiamonds = true;
                            TrackerManager.trackEvent("buy_d", "not_enough", g.partida.level.ToString());
                        }
                    }
                    break;

                case "option2":
                    {
                        Sound.playSfx(Sound.accept);
                        if (CurrencyManager.getTotalDiamonds() >= 25)
                        {
                            CurrencyManager.consumeDiamonds(25);
                            g.partida.startingBoost = 2;
                            g.game.setGameMode(GameStatus.PlayingMode);
                            TrackerManager.trackEvent("buy_d", "got_2", g.partida.level.ToString());
                        }
                        else
                        {
                            g.game.setGameMode(GameStatus.PurchaseDiamondsMode);
                            g.notEnoughDiamonds = true;
                            TrackerManager.trackEvent("buy_d", "not_enough", g.partida.level.ToString());
                        }
                    }
                    break;
            }
        }

        public static void renderSelectBoostMessage()
        {
            bool debug = false;

            MenuGenerator.RtDraw();

            RectangleDrawer.draw(g.spriteBatch, new Rectangle(0, 0, g.guiWidth, g.guiHeight), new Color(0, 0, 0, 64));

            g.showDiamondsTime = 2f;


            g.spriteBatch.Draw(g.tex.inapp.fondo, new Rectangle(0, 440, g.guiWidth, 260), Color.White);

            // Three diamond icons sit 119 px apart at y 640, one under each boost column, with
            // their cost labels drawn on top.
            for (int i = 0; i < 3; i++)
            {
                Rectangle to = new Rectangle(35 + i * 119, 640, 96, 48);
                Rectangle from = getDiamondRectangle();
                g.spriteBatch.Draw(g.megapower, to, from, Color.White);
            }

            g.spriteBatch.Draw(g.tex.inapp.t50x, new Vector2(61, 649), Color.White);
            g.spriteBatch.Draw(g.tex.inapp.t25x, new Vector2(178, 649), Color.White);
            g.spriteBatch.Draw(g.tex.inapp.t25x, new Vector2(300, 649), Color.White);
            for (int i = 0; i < 3; i++)
            {
                // Each column's tall invisible button, option0 to option2, covers x from 25 + 119
                // * i, 111 px wide and 280 px high, starting at y 440.
                Gui.InvisibleButton.place("option" + i, 25 + 119 * i, 440, 111, 280, debug);
            }

            // The store button appears only when in-app purchases are allowed. It blinks by
            // showing the second texture for the last 300 ms of every second.
            if (g.cfg.allowInApp)
            {
                Rectangle rect = new Rectangle(379, 577, 92, 92);
                Texture2D tex = g.tex.inapp.getMore1;
                if (g.tordeNoTime.totalMilis % 1000 > 700)
                {
                    tex = g.tex.inapp.getMore2;
                }
                g.spriteBatch.Draw(tex, rect, Color.White);
                Gui.InvisibleButton.place("buy", rect, debug);
            }
            Rectangle r = new Rectangle(g.guiWidth / 2 - 70, 380, 140, 40);
            g.spriteBatch.Draw(g.menuButton, r, null, Color.White);

            // The "NO BOOST" text is centred horizontally on this button at 0.66 scale.
            Gui.InvisibleButton.place("noBoost", r.X, r.Y, r.Width, r.Height, debug);
            g.ingameFont.setDefaultColor(Color.Black);
            g.ingameFont.setScale(0.66f);
            g.ingameFont.print(g.spriteBatch, r.X + r.Width / 2, r.Y + 10, "NO BOOST", PrintFlags.IngameFontFlags | PrintFlags.Centered);
        }
    }
}

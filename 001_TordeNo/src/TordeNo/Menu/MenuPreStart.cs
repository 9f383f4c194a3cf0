/*
 * Shows the screen before a level starts. There the player can buy one-off aids for the current
 * level, launch the level, or watch a reward video. Update reads the clicked key from
 * MenuGenerator and sends shop keys to specialShopPurchase, which spends money and ORs a bit into
 * the saved flags of the level chosen by g.partida's difficulty, city and level. Draw renders the
 * background and title, then renderOptions places the buttons. drawButton reads those same saved
 * flags, so an aid bought in one frame is shown as owned on the next draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using TordeNo;
using Snippets;

namespace TordeNo.Menu
{
    class MenuPreStart : GenericMenu
    {
        public override void Initialize()
        {
        }

        public override void Update(TordeNoTime gameTime)
        {
            // A "back" click only sets this flag, so it is acted on at the top of the following
            // Update.
            if (g.backPressed)
            {
                g.backPressed = false;
                g.menuManager.back();
                Sound.playSfx(Sound.back);
            }

            string clickKey;
            if (MenuGenerator.RtUpdate(out clickKey))
            {
                switch (clickKey)
                {
                    case "dmg":
                        // Each case pairs a price with one LevelFlags bit, and drawButton tests
                        // that same bit to show the option as already bought.
                        specialShopPurchase(new Price(0, 2), LevelFlags.HalfDamagePurchased);
                        break;
                    case "ammo":
                        specialShopPurchase(new Price(0, 2), LevelFlags.DoubleAmmoPurchased);
                        break;
                    case "secrets":
                        specialShopPurchase(new Price(0, 1), LevelFlags.ShowSecretsPurchased);
                        break;
                    case "keys":
                        specialShopPurchase(new Price(0, 2), LevelFlags.AllKeysPurchased);
                        break;
                    case "start":
                        g.game.loadLevel();
                        g.mainFSM.initPlay();
                        break;
                    case "back":
                        g.backPressed = true;
                        break;
                    case "videoReward":
                        Sound.playSfx(Sound.accept);
                        g.rewardsManager.showReward();
                        break;
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Buys one aid for the current level. If the price can be paid, the money is spent and
        /// trophy progress is advanced by price.cash. The flag bit is then ORed into the stored
        /// flags for this difficulty, city and level, so setting it again leaves the flags
        /// unchanged. If the price cannot be paid, no state changes and the second shop screen is
        /// pushed instead.
        /// </summary>
        private static void specialShopPurchase(Price price, LevelFlags flagType)
        {
            if (MoneyManager.canSpend(price))
            {
                MoneyManager.spend(price);
                TrophyManager.updatePicks(TrophyType.Convert50Cash, price.cash, true);
                int flags = g.progress.getLevelFlags(g.partida.dificultat, g.partida.nCity, g.partida.nLevel);
                flags |= (int)flagType;
                g.progress.setLevelFlags(g.partida.dificultat, g.partida.nCity, g.partida.nLevel, flags);
                Sound.playSfx(Sound.purchaseItem);
                // Besides the stored flag, the running session's showSecrets switch is turned on
                // at once.
                if (flagType == LevelFlags.ShowSecretsPurchased)
                {
                    g.partida.showSecrets = true;
                }
            }
            else
            {
                Sound.playSfx(Sound.pickItem2);
                g.menuManager.addMenu(new MenuInAppShop2());
            }
        }


        /// <summary>
        /// Draws one 320-pixel shop row. If the level's flags already contain flagType, the button
        /// gets an empty id and a marker in place of the price. A click on it then matches no case
        /// in Update.
        /// </summary>
        static void drawButton(string id, string text, string priceText, int x, int y, LevelFlags flagType)
        {
            int width = 320;
            if ((g.progress.getLevelFlags(g.partida.dificultat, g.partida.nCity, g.partida.nLevel) & (int)flagType) != 0)
            {
                Gui.OptionButton.drawExpandedButton("", text + "   ↔", x, y, width);
            }
            else
            {
                Gui.OptionButton.drawExpandedButton(id, text + priceText, x, y, width);
            }
        }
        /// <summary>
        /// Prints a hint centred at three quarters of the GUI width at scale 0.75, one line per
        /// '\n'-separated piece, 15 pixels apart; e.g. "a\nb" at y=130 prints lines at 130 and 145.
        /// </summary>
        static void drawHint(int y, string str)
        {
            int n;
            string[] lines = str.Split('\n');
            g.menuFont.setScale(.75f);
            for (n = 0; n < lines.Length; n++)
            {
                g.menuFont.print(g.spriteBatch, g.guiWidth * 3 / 4, y + n * 15, lines[n], PrintFlags.Center | PrintFlags.Scale);
            }
        }
        /// <summary>
        /// Rows are 62 pixels apart from y=120. In rail mode everything moves down one row and only
        /// the damage and ammo rows are shown. Otherwise four rows run from 120 to 306.
        /// </summary>
        void renderOptions(TordeNoTime gameTime)
        {
            const int height = 62;
            int x = g.guiWidth / 4 + 20;
            int y = 120;

            if (pcfg.railModeVersion)
            {
                y += height;
            }
            drawButton("dmg", g.t("halfDamage"), "   2 ▼", x, y, LevelFlags.HalfDamagePurchased);
            drawButton("ammo", g.t("doubleAmmo"), "   2 ▼", x, y + height, LevelFlags.DoubleAmmoPurchased);
            if (!pcfg.railModeVersion)
            {
                drawButton("keys", g.t("allKeys"), "     2 ▼", x, y + height * 2, LevelFlags.AllKeysPurchased);
                drawButton("secrets", g.t("showSecrets"), "   1 ▼", x, y + height * 3, LevelFlags.ShowSecretsPurchased);
            }

            drawHint(y + 10, g.t("halfDamageExplanation"));
            drawHint(y + 10 + height, g.t("doubleAmmoExplanation"));
            if (!pcfg.railModeVersion)
            {
                drawHint(y + 10 + height * 2, g.t("allKeysExplanation"));
                drawHint(130 + height * 3, g.t("showSecretsExplanation"));
            }

            IngameMenu.drawBottomInfo(0);

            Gui.OptionButton.drawExpandedButton("start", "play", g.guiWidth / 2, 370, 240);

            // The reward button appears only when a video is ready and the configured reward is
            // positive. Its label switches every second, because totalMilis % 2000 is under 1000
            // in the first half of each two-second cycle, when the amount is shown.
            if (g.rewardsManager.isReady && g.cfg.rewardValue > 0)
            {
                String smallText = "Video Reward";
                if (g.tordeNoTime.totalMilis % 2000 < 1000)
                {
                    smallText = string.Format("{0} free ▼ !!", g.cfg.rewardValue);
                }
                Gui.OptionButton.drawButton("videoReward", smallText, 660, 40);
            }
        }

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground();
            // City and level are zero-based in g.partida, so nCity 0 and nLevel 2 show as "Level 1
            // - 3".
            GTools.drawMenuBase(string.Format("Level {0} - {1}", g.partida.nCity + 1, g.partida.nLevel + 1), -24);
            MenuGenerator.RtDraw();
            renderOptions(gt);
        }
    }
}

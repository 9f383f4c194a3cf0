/*
 * Runs the in-game menus of a level and the HUD drawn over play. Each frame, updateMenus handles a
 * back press and then the action key that Snippets.MenuGenerator.RtUpdate reports for a button
 * placed by the previous showMenus draw. The active screen is kept in g.partida.ingameMenu. A
 * private popupType lays a popup over every screen and takes priority in both update and draw.
 * Shop, special shop and map each have an update method that updateMenus hands off to. Purchases
 * go through MoneyManager and change the player's ammo, health or armor, or the level flags stored
 * in g.progress.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Snippets;

namespace TordeNo
{
    static class IngameMenu
    {
        /// <summary>
        /// Popup shown over the current screen; None means there is none. Purchase failures and a
        /// revive without cash set it, and it is cleared by back, by
        /// IngameMenuPopup.updatePopupMenu returning false, or by closeMenu in either shop.
        /// </summary>
        static IngameMenuPopupType popupType = IngameMenuPopupType.None;
        /// <summary>
        /// Holders for the numbers printed by the status bar; each is given the current value
        /// through update and then printed through currentString. ds_cash is never updated in this
        /// class.
        /// </summary>
        static DurableString ds_hp = new DurableString();
        static DurableString ds_armor = new DurableString();
        static DurableString ds_coins = new DurableString();
        static DurableString ds_cash = new DurableString();
        static DurableString ds_bullets = new DurableString();
        /// <summary>
        /// Seconds left of the coin-count enlargement. blinkCoins sets it to 0.2 and the status bar
        /// lowers it by the frame time, scaling the font to 1 + 2 * t, so the count starts at 1.4x
        /// size and shrinks back toward 1x.
        /// </summary>
        static float coinBlinkTime = 0f;

        public static float mapScale = 0.25f;

        /// <summary>
        /// Clears only the popup. g.partida.ingameMenu is left as it is.
        /// </summary>
        public static void initialize()
        {
            popupType = IngameMenuPopupType.None;
        }

        /// <summary>
        /// Works in a fixed order: the back press first, then the popup, then the sub-screens that
        /// own their own actions, and last the generic actions of the pause, death and report
        /// screens. Each early return keeps a later stage from seeing this frame's input.
        /// </summary>
        public static void updateMenus()
        {
            if (g.backPressed)
            {
                // The flag is consumed here, so a single press is handled only once even when this
                // method returns early.
                g.backPressed = false;

                // In the online end screen a back press is swallowed and does nothing.
                if (g.partida.ingameMenu == IngameMenuType.OnlineEndGame)
                {
                    //No permitimos nada.
                    return;
                }
                // From the level report, back leaves for the main menu straight away. Unlike the
                // exit action, it does not save the game status or write to the player log.
                if (g.partida.ingameMenu == IngameMenuType.ReportMode)
                {
                    g.mainFSM.initMainMenu();
                    return;
                }
                // While dead, back can only close a popup. It never opens or toggles the pause
                // menu, so the death buttons stay on screen.
                if (g.player.hp <= 0f)
                {
                    if (popupType != IngameMenuPopupType.None)
                    {
                        popupType = IngameMenuPopupType.None;
                    }
                }
                else if (popupType != IngameMenuPopupType.None)
                {
                    popupType = IngameMenuPopupType.None;
                }
                else
                {
                    Sound.playSfx(Sound.accept);
                    // Toggles the pause menu. From MainMenu it resumes play; from None, Shop, Map
                    // or SpecialShop it opens MainMenu. The shop's back action relies on this by
                    // setting g.backPressed so that the next frame lands in MainMenu.
                    if (g.partida.ingameMenu == IngameMenuType.MainMenu)
                    {
                        g.partida.ingameMenu = IngameMenuType.None;
                        Control.disableTouchUntilFingersOut();
                    }
                    else
                    {
                        g.partida.ingameMenu = IngameMenuType.MainMenu;
                    }
                }
            }

            // While a popup is open, only the popup receives input. A false return from
            // updatePopupMenu closes it.
            if (popupType != IngameMenuPopupType.None)
            {
                if (!IngameMenuPopup.updatePopupMenu(popupType))
                {
                    popupType = IngameMenuPopupType.None;
                }
                return;
            }

            // These screens handle their own action keys, so the switch below never receives them.
            if (g.partida.ingameMenu == IngameMenuType.Shop)
            {
                updateMenusShop();
                return;
            }

            if (g.partida.ingameMenu == IngameMenuType.Map)
            {
                updateMenusMap();
                return;
            }

            if (g.partida.ingameMenu == IngameMenuType.SpecialShop)
            {
                updateMenusSpecialShop();
                return;
            }

            if (g.partida.ingameMenu == IngameMenuType.OnlineEndGame)
            {
                return;
            }

            string snippetsMenuAction;
            // True when a button placed under some key in the last draw was activated; that key is
            // returned in snippetsMenuAction.
            if (Snippets.MenuGenerator.RtUpdate(out snippetsMenuAction))
            {
                // Keys come from showMainIngameMenu as "setWeapon" + index. Substring(9) removes
                // the nine-letter prefix, so "setWeapon3" gives 3. Choosing a weapon the player
                // does not own plays the back sound and leaves the menu open.
                if (snippetsMenuAction.StartsWith("setWeapon"))
                {
                    int weapon = cpp.atoi(snippetsMenuAction.Substring(9));
                    if (g.player.hasWeapon[weapon])
                    {
                        Sound.playSfx(Sound.accept);
                        WeaponManager.startUsing((WeaponType)weapon);
                        g.partida.ingameMenu = IngameMenuType.None;
                        Control.disableTouchUntilFingersOut();
                    }
                    else
                    {
                        Sound.playSfx(Sound.back);
                    }
                    return;
                }

                // Every other action plays the accept sound first, including revives that then
                // fail for lack of cash.
                Sound.playSfx(Sound.accept);

                switch (snippetsMenuAction)
                {
                    case "closeMenu":
                        g.partida.ingameMenu = IngameMenuType.None;
                        Control.disableTouchUntilFingersOut();
                        break;

                    // The level number is raised before saveGameStatus runs, so the saved status
                    // already refers to the next level. MenuPreStart is pushed after initMainMenu
                    // sets up the main menu.
                    case "nextLevel":
                        g.partida.nLevel++;
                        g.mainFSM.initMainMenu();
                        g.menuManager.addMenu(new Menu.MenuPreStart());
                        g.mainFSM.saveGameStatus();
                        break;

                    // Saves before leaving, unlike a back press on the report screen.
                    case "exit":
                        g.mainFSM.saveGameStatus();
                        g.playerLog.addToLog("cancel_game", "");
                        g.mainFSM.initMainMenu();
                        break;

                    // Chooses at random, with cpp.chance(50), between two outcomes. One loads city
                    // 0, level 0 and starts play at once; the other returns to the main menu with
                    // false. The player log records which branch ran, as "load" or "menu".
                    case "continueTutorial":
                        if (cpp.chance(50))
                        {
                            g.playerLog.addToLog("tutcont", "load");
                            g.partida.nCity = 0;
                            g.partida.nLevel = 0;
                            g.game.loadLevel();
                            g.mainFSM.initPlay();
                        }
                        else
                        {
                            g.playerLog.addToLog("tutcont", "menu");
                            g.mainFSM.initMainMenu(false);
                        }
                        break;

                    case "shop":
                        g.partida.ingameMenu = IngameMenuType.Shop;
                        break;

                    case "map":
                        // The map is positioned on the player before it becomes the active screen,
                        // so its first update already starts from there.
                        GameMap.initPosition(g.player.position);
                        g.partida.ingameMenu = IngameMenuType.Map;
                        break;

                    case "leaderboard":
                        // Sign-in is requested before leaderboard 0 is shown.
                        g.gamesServices.SignInClicked();
                        LeaderboardManager.showLeaderboard(0);
                        break;

                    case "noAds":
                        Sound.playSfx(Sound.playerDead);
                        g.cfg.noAdvertsPurchased = !g.cfg.noAdvertsPurchased; 
                        g.player.hasWeapon[2] = true;
                        g.player.hasWeapon[3] = true;
                        g.player.hasWeapon[4] = true;
                        g.partida.coins += 1000;
                        break;

                    // Reloads the current level without changing nLevel or nCity.
                    case "restart":
                        g.log("restart");
                        g.playerLog.addToLog("continue_play", "restart");
                        g.game.loadLevel();
                        break;

                    // Revives the player. Online games are free but cost score; offline games cost
                    // Price(0, 1), matching the "1" on the death screen's continue button.
                    case "cplaying":
                        if (g.partida.onlineGame)
                        {
                            //Renacemos restando puntos
                            g.player.hp = GTools.getMaxHealth();
                            // showMenus draws the death buttons only while the camera height is
                            // below 0.3, so raising it to 0.6 removes them.
                            g.gameCamera.height = 0.6f;
                            // Online invulnerability is 3000 ms, doubled to 6000 ms when a
                            // multiplayer session object exists.
                            g.partida.invulnerableTime = 3000;
                            if (g.multiplayer != null)
                            {
                                g.partida.invulnerableTime = 3000*2;
                            }

                            //Si pasaban menos de 12 segundos no nos restan puntos.
                            //Si existe la multiplayer tampoco nos restan puntos
                            if (g.multiplayer == null && g.partida.totalMilis > 4000*3)
                            {
                                if (g.partida.onlineScore < 200f)
                                {
                                    g.partida.onlineScore /= 2f;
                                }
                                else
                                {
                                    g.partida.onlineScore -= 100f;
                                }
                                if (g.partida.onlineScore < 0f)
                                {
                                    g.partida.onlineScore = 0;
                                }
                            }
                        }
                        else
                        {
                            // Offline revive restores full health, adds 40 normal and 8 shotgun
                            // bullets, grants 8000 ms of invulnerability, charges the price and
                            // logs the cash left. Without enough cash it always opens the
                            // InAppPurchase popup, whether or not g.inAppManager.isAvailable,
                            // unlike showPopupToChangeOrPurchase.
                            if (MoneyManager.canSpend(new Price(0, 1)))
                            {
                                g.player.hp = GTools.getMaxHealth();
                                g.gameCamera.height = 0.6f;
                                g.player.addAmmo(AmmoType.NormalBullet,40);
                                g.player.addAmmo(AmmoType.EscopetaBullet,8);
                                g.partida.invulnerableTime = 4000 * 2;

                                MoneyManager.spend(new Price(0, 1));
                                g.playerLog.addToLog("continue_play", "has_"+MoneyManager.getTotalCash().ToString());
                            }
                            else
                            {
                                popupType = IngameMenuPopupType.InAppPurchase;
                                g.playerLog.addToLog("continue_play", "no_money");
                            }
                        }
                        break;

                    // Sent by the invisible strip across the top of the screen during play. It is
                    // ignored while dead.
                    case "mainMenu":
                        if (g.player.hp > 0f)
                        {
                            g.partida.ingameMenu = IngameMenuType.MainMenu;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Draws stacked option buttons 35 px apart at x 660. The row counter optPos is reset at
        /// the start of every showMenus.
        /// </summary>
        static void addOption(string key, string text)
        {
            Gui.Button1.drawButton(key, text, 660, 50 + optPos * 35, 0, -1, true);
            optPos++;
        }

        static int optPos;

        /// <summary>
        /// Draws the generator's buttons, then at most one overlay: the popup, the death menu, or
        /// the active screen. Keys placed here are the ones RtUpdate reports on the next
        /// updateMenus.
        /// </summary>
        public static void showMenus()
        {
            Snippets.MenuGenerator.RtDraw();
            optPos = 0;

            if (popupType != IngameMenuPopupType.None)
            {
                IngameMenuPopup.drawPopupMenu(popupType);
                return;
            }

            // While dead, nothing else is drawn. The death buttons appear only once the camera has
            // dropped below 0.3; a revive raises it again.
            if (g.player.hp <= 0f)
            {
                if (g.gameCamera.height < 0.3f)
                {
                    printDeadIngameMenu();
                }
                return;
            }

            // An invisible strip from x 480 to the right edge, 80 px tall, at the top of the
            // screen. During play it opens the pause menu; on any other screen except the report
            // it closes the screen. The report screen has no strip.
            if (g.partida.ingameMenu == IngameMenuType.None)
            {
                Gui.InvisibleButton.place("mainMenu", 480, 0, g.guiWidth - 480, 80, false);
            }
            else if (g.partida.ingameMenu != IngameMenuType.ReportMode)
            {
                Gui.InvisibleButton.place("closeMenu", 480, 0, g.guiWidth - 480, 80, false);
            }

            if (g.partida.ingameMenu == IngameMenuType.MainMenu)
            {
                showMainIngameMenu();
            }

            if (g.partida.ingameMenu == IngameMenuType.Shop)
            {
                showShopMenu();
            }

            if (g.partida.ingameMenu == IngameMenuType.Map)
            {
                showMapMenu();
            }

            if (g.partida.ingameMenu == IngameMenuType.SpecialShop)
            {
                showSpecialShopMenu();
            }

            if (g.partida.ingameMenu == IngameMenuType.ReportMode)
            {
                showReportModeMenu();
            }

            if (g.partida.ingameMenu == IngameMenuType.OnlineEndGame)
            {
                showOnlineEndGame();
            }
        }

        /// <summary>
        /// Buttons are stacked 80 px apart, starting 60 px above the vertical centre (with a 480 px
        /// GUI height: 180, 260, 340). Online games show only continue, in the middle slot.
        /// </summary>
        private static void printDeadIngameMenu()
        {
            var spriteBatch = g.spriteBatch;
            var defaultFont = g.defaultFont;
            int startY = g.guiHeight / 2 - 60;
            int spacing = 80;
            
            if (g.partida.onlineGame)
            {
                Gui.OptionButton.drawButton("cplaying", g.tUP("continue"), g.guiWidth / 2, startY + spacing);
                return;
            }

            Gui.OptionButton.drawButton("restart", "restart", g.guiWidth / 2, startY);
            Gui.OptionButton.drawButton("cplaying", "1 ▼  " + g.tUP("continue"), g.guiWidth / 2, startY + spacing);
            Gui.OptionButton.drawButton("exit", g.tUP("mainMenu"), g.guiWidth / 2, startY + 2*spacing);
        }

        /// <summary>
        /// Draws the pause screen: a weapon-selection grid on the left, shop, continue and give-up
        /// buttons on the right, level counters at the top right, and the bottom info bar.
        /// </summary>
        private static void showMainIngameMenu()
        {
            var t = g.img.menuTexture;
            var spriteBatch = g.spriteBatch;
            int i;
            int x;
            int y;
            Rectangle src;

            GTools.drawMenuBase("pauseMenu");
            g.menuFont.print(spriteBatch, 200, 156, g.t("changeWeapon"), Snippets.PrintFlags.Centered);

            // Lays out a two-column grid of the five weapon slots. Odd indices go to x 210 and
            // even ones to x 90. Rows come from i / 2, giving y 186, 261 and 336; for example, i =
            // 3 lands at (210, 261).
            for (i = 0; i < 5; i++)
            {
                x = ((i & 1) == 1) ? 180 : 60; 
                x += 30;
                y = 186 + (i/2)*75;
                src = MenuGfx.selectedWeapon2;
                // The current weapon gets frame 1 and owned weapons frame 2. An unowned weapon
                // gets frame 3 tinted gray, and this applies even if it is the current weapon.
                if (i == (int)g.player.currentWeapon)
                {
                    src = MenuGfx.selectedWeapon1;
                }

                var color = Color.White;
                if (g.player.hasWeapon[i] == false)
                {
                    color = Color.Gray;
                    src = MenuGfx.selectedWeapon3;
                }

                spriteBatch.Draw(t, new Vector2(x,y), src, color);

                int xo;
                int yo;
                // Centres the weapon sprite on the frame using half the size difference, then
                // shifts it 4 px up and left.
                xo = (MenuGfx.weapon[i].Width - MenuGfx.selectedWeapon1.Width) / 2;
                yo = (MenuGfx.weapon[i].Height - MenuGfx.selectedWeapon1.Height) / 2;
                spriteBatch.Draw(t, new Vector2(x - xo - 4, y - yo - 4), MenuGfx.weapon[i], Color.White);

                if (g.player.hasWeapon[i])
                {
                    drawBulletInfo(i, new Vector2(x + src.Width / 2 - 40, y + 47));
                }

                // Placed for every slot, owned or not, so tapping a missing weapon reaches
                // updateMenus and plays the back sound there.
                Gui.InvisibleButton.place("setWeapon" + i, x, y,
                    src.Width - 8, src.Height - 8, false);
            }

            x = g.guiWidth * 3 / 4 - 30;
            y = 160;
            int spaceY = 62;

            Gui.OptionButton.drawButton("shop", g.t("shop"), x, y);
            Gui.OptionButton.drawButton("closeMenu", g.t("continueGame"), x, y + (int)(spaceY * 1.5f)); //CONTINUE PLAYING
            Gui.OptionButton.drawButton("exit", g.t("exitMenu"), x, y + spaceY * 3); //GIVE UP

            // Offline games show hostages. Kills and secrets are hidden in rail mode. The kill
            // total includes enemies generated during play as well as the level's own.
            if (!g.partida.onlineGame)
            {
                g.menuFont.setScale(0.7f);
                g.menuFont.print(spriteBatch, g.guiWidth - 4, 102, String.Format("HOSTAGES: {0}/{1}",
                    g.partida.rescued, g.level.nHostages), Snippets.PrintFlags.RightAlign | Snippets.PrintFlags.VCentered);
                if (!pcfg.railModeVersion)
                {
                    g.menuFont.print(spriteBatch, g.guiWidth - 4, 86, String.Format("KILLS: {0}/{1}",
                        g.partida.nKills, g.level.nEnemies + g.partida.nEnemiesGenerated), Snippets.PrintFlags.RightAlign | Snippets.PrintFlags.VCentered);
                    g.menuFont.print(spriteBatch, g.guiWidth - 4, 118, String.Format("SECRETS: {0}/{1}",
                        g.partida.nSecretsRevealed, g.level.nSecrets), Snippets.PrintFlags.RightAlign | Snippets.PrintFlags.VCentered);
                }


            }

            drawBottomInfo();
        }

        /// <summary>
        /// Draws the ammo icon and remaining count for one weapon, with the count 28 px to the
        /// right. Weapons without an ammo type draw nothing. Missile and cell icons are raised 4
        /// px.
        /// </summary>
        private static void drawBulletInfo(int nWeapon, Vector2 pos)
        {
            Rectangle src;
            int amount = 33;

            Vector2 textureOffset = pos;
            AmmoType at = WeaponManager.getAmmoType((WeaponType)nWeapon);
            src = MenuGfx.getBulletIcon(at);

            switch (at)
            {
                case AmmoType.None:
                    return;
                case AmmoType.MissileBullet:
                    textureOffset.Y -= 4;
                    break;
                case AmmoType.CellBullet:
                    textureOffset.Y -= 4;
                    break;
            }
            amount = g.player.getRemainingBullets(at);

            g.spriteBatch.Draw(g.img.menuTexture, textureOffset, src, Color.White);
            g.defaultFont.print(g.spriteBatch, (int)pos.X + 28, (int)pos.Y + 4, amount.ToString());
        }

        /// <summary>
        /// Draws the bottom bar, with detail set by infoLevel: 2 shows cash only, 1 adds coins, and
        /// 0 adds the normal, shotgun and missile counts. Every level returns the bar's rectangle
        /// so callers can lay out around it. Coins here come only from g.progress, while the status
        /// bar also adds the coins of the current run.
        /// </summary>
        public static Rectangle drawBottomInfo(int infoLevel = 0)
        {
            var t = g.img.menuTexture;
            int y = 430;
            int x;

            Vector2 pos = new Vector2((g.guiWidth / 2) - (MenuGfx.subHolder2.Width / 2), 430);
            Rectangle dst = new Rectangle((int)pos.X, (int)pos.Y, MenuGfx.subHolder2.Width, MenuGfx.subHolder2.Height);

            g.spriteBatch.Draw(t, pos, MenuGfx.subHolder2, Color.LightGray);

            g.spriteBatch.Draw(t, new Vector2(200, y - 4), MenuGfx.cashIcon, Color.White);
            g.defaultFont.print(g.spriteBatch, 260, y + 2, CurrencyManager.getRemainingCash().ToString());

            if (infoLevel == 2)
            {
                return dst;
            }

            g.spriteBatch.Draw(t, new Vector2(60, y - 4), MenuGfx.coinIcon, Color.White);
            g.defaultFont.print(g.spriteBatch, 110, y + 2, g.progress.getCoins(g.partida.dificultat, g.partida.nCity).ToString());

            if (infoLevel == 1)
            {
                return dst;
            }

            // With infinite ammo purchased, processInfAmmo runs before the counts are read.
            if (g.cfg.infiniteAmmoPurchased) g.player.processInfAmmo();

            x = 350;
            g.spriteBatch.Draw(t, new Vector2(x, y - 2), MenuGfx.bulletIcon1, Color.White);
            g.defaultFont.print(g.spriteBatch, x + 30, y + 2, g.player.getRemainingBullets(AmmoType.NormalBullet).ToString());

            x = 460;
            g.spriteBatch.Draw(t, new Vector2(x, y - 2), MenuGfx.bulletIcon3, Color.White);
            g.defaultFont.print(g.spriteBatch, x + 30, y + 2, g.player.getRemainingBullets(AmmoType.EscopetaBullet).ToString());

            x = 570;
            g.spriteBatch.Draw(t, new Vector2(x, y - 4), MenuGfx.bulletIcon2, Color.White);
            g.defaultFont.print(g.spriteBatch, x + 30, y + 2, g.player.getRemainingBullets(AmmoType.MissileBullet).ToString());

            return dst;
        }

        /// <summary>
        /// Draws the HUD through the ads layout.
        /// </summary>
        public static void showStatusBar()
        {
            showStatusBarWithAds();
        }

        /// <summary>
        /// Colour for a health or armor value: below 30 red, below 60 yellow, otherwise green. For
        /// example, 45 is yellow and armor at 150 is green.
        /// </summary>
        static Color getStatusColor(float value)
        {
            if (value < 30) return Color.Red;
            if (value < 60) return Color.Yellow;
            return Color.Green;
        }

        public static void blinkCoins()
        {
            coinBlinkTime = 0.2f;
        }

        /// <summary>
        /// Draws the HUD in the top-right corner, anchored at xa = 552. From top to bottom it shows
        /// keys, ammo of the current weapon, coins or cash, then health and armor side by side 124
        /// px apart.
        /// </summary>
        private static void showStatusBarWithAds()
        {
            var t = g.img.menuTexture;
            var spriteBatch = g.spriteBatch;
            const int offset = 124;

            Rectangle src;

            int y = 0, spacing = 27;
            int xa = 552;
            int x;

            //Cajón de madera
            x = xa;
            spriteBatch.Draw(t, new Vector2(x, y), MenuGfx.woodenTopRight, Color.White);

            //Llaves
            if (g.player.hasKey(0))
            {
                src = ItemGfx.key0;
                g.spriteBatch.Draw(g.tex.itemTex,
                    new Rectangle(g.guiWidth - 20, y, src.Width, src.Height), src, Color.White);
            }
            if (g.player.hasKey(1))
            {
                src = ItemGfx.key1;
                g.spriteBatch.Draw(g.tex.itemTex,
                    new Rectangle(g.guiWidth - 20, y + spacing, src.Width, src.Height), src, Color.White);
            }
            if (g.player.hasKey(2))
            {
                src = ItemGfx.key2;
                g.spriteBatch.Draw(g.tex.itemTex,
                    new Rectangle(g.guiWidth - 20, y + spacing * 2, src.Width, src.Height), src, Color.White);
            }

            AmmoType at;

            //Balas del arma actual
            at = WeaponManager.getAmmoType(g.player.currentWeapon);
            if (at != AmmoType.None)
            {
                src = MenuGfx.getBulletIcon(at);

                g.spriteBatch.Draw(t, new Vector2(xa + 4, y + 3), src, Color.White);
                ds_bullets.update(g.player.getRemainingBullets(at));
                g.defaultFont.print(g.spriteBatch, xa + 30, y + 9, ds_bullets.currentString);
            }

            //Monedas
            if (g.player.hp > 0f)
            {
                var monedaSize = Snippets.PrintFlags.None;
                // While the blink lasts, the Scale flag makes the print use the enlarged font
                // scale, and the remaining time is reduced by this frame's seconds.
                if (coinBlinkTime > 0)
                {
                    monedaSize = Snippets.PrintFlags.Scale;
                    g.defaultFont.setScale(1f + coinBlinkTime * 2);
                    coinBlinkTime -= g.tordeNoTime.secondsThisFrame;
                }
                g.spriteBatch.Draw(t, new Vector2(xa + offset -16, y), MenuGfx.coinIcon, Color.White);
                ds_coins.update(g.partida.coins + g.progress.getCoins(g.partida.dificultat, g.partida.nCity));
                g.defaultFont.print(g.spriteBatch, xa + 158, y + 8, ds_coins.currentString, monedaSize);
            }
            else
            {
                g.spriteBatch.Draw(t, new Vector2(xa + offset - 16, y), MenuGfx.cashIcon, Color.White);
                ds_coins.update(CurrencyManager.getRemainingCash());
                g.defaultFont.print(g.spriteBatch, xa + 158, y + 8, ds_coins.currentString);
            }
                

            // Sets a fixed size on the big font before the health and armor numbers are printed.
            g.ingameBigFont.fixedFontSize = 28;

            //HP and ARMOR icons
            g.spriteBatch.Draw(t, new Vector2(xa + 4, y + 44), MenuGfx.heartIcon, Color.White);
            g.spriteBatch.Draw(t, new Vector2(xa + offset, y + 41), MenuGfx.armorIcon, Color.White);


            g.ingameBigFont.setDefaultColor(getStatusColor(g.player.hp));

            // The health value is truncated to an int. A living player with under 1 hp shows 1
            // rather than 0; for example, 0.4 becomes 1.
            int hp_asInt = (int)g.player.hp;
            if (hp_asInt == 0 && g.player.hp > 0)
                hp_asInt = 1;
            ds_hp.update(hp_asInt);

            // The health number flashes at low values. Below 30 it is hidden whenever totalMilis %
            // 500 exceeds 200, about 300 ms of every 500. Below 15 the second test replaces the
            // first, hiding it when totalMilis % 300 exceeds 100.
            bool blinkHp = false;
            if (hp_asInt < 30)
            {
                blinkHp = (g.tordeNoTime.totalMilis % 500 > 200);
            }
            if (hp_asInt < 15)
            {
                blinkHp = (g.tordeNoTime.totalMilis % 300 > 100);
            }

            if (!blinkHp)
            {
                g.ingameBigFont.print(g.spriteBatch, xa + 96, y + 44,
                    ds_hp.currentString, Snippets.PrintFlags.RightAlign | Snippets.PrintFlags.Scale | Snippets.PrintFlags.LastScaleAfterFlag);
            }


            //Random sound on low life
            if (hp_asInt < 30 && hp_asInt > 0)
            {
                var milis = 2000;
                if (hp_asInt < 15) milis = 1000;
                var halfMilis = milis / 2;
                var deltaLoopMilis = (int)(g.tordeNoTime.secondsThisFrame * 1000);

                if (g.partida.ingameMenu == IngameMenuType.None &&
                    g.tordeNoTime.totalMilis % milis < halfMilis &&
                    (g.tordeNoTime.totalMilis-deltaLoopMilis) % milis > halfMilis)
                {
                    Sound.playSfx(Sound.hearth);
                }
            }


            // Armor uses the same colour thresholds as health but never flashes.
            g.ingameBigFont.setDefaultColor(getStatusColor(g.player.armor));
            ds_armor.update((int)g.player.armor);
            g.ingameBigFont.print(g.spriteBatch, xa + offset + 96, y + 44,
                ds_armor.currentString, Snippets.PrintFlags.RightAlign | Snippets.PrintFlags.Scale | Snippets.PrintFlags.LastScaleAfterFlag);
        }

        private static void showStatusBarNoAds()
        {
            
        }

        /// <summary>
        /// Draws the end-of-level report. The title is chosen by city -1 for the tutorial, level 5
        /// or above for the end of an episode, and any other level otherwise.
        /// </summary>
        private static void showReportModeMenu()
        {
            var spriteBatch = g.spriteBatch;
            var t = g.img.menuTexture;
            const int offset = 0;
            int x, y;
            bool nextLevel = false;

            if (g.partida.nCity == -1)
            {
                GTools.drawMenuBase("tutorialComplete");
            }
            else if (g.partida.nLevel >= 5)
            {
                GTools.drawMenuBase("episodeComplete");
            }
            else
            {
                GTools.drawMenuBase("floorComplete");
            }

            // When leaderboards exist and this is not the tutorial, the report moves to the left
            // quarter and the right side shows the total score and a leaderboard button. Otherwise
            // the report is centred.
            if (pcfg.leaderboardsAvailable && g.partida.nCity != -1)
            {
                drawLevelReport(g.guiWidth/4);
                drawScore(520, 182);

                Gui.OptionButton.drawButton("leaderboard", "Leaderboard", g.guiWidth * 3 / 4, 260);
            }
            else
            {
                drawLevelReport(g.guiWidth / 2);
            }

            x = g.guiWidth * 3 / 4;
            y = 160 + offset;

            // Next level is offered only outside the tutorial, below level 5, and when
            // Level.mapShips returns true for the following level number. Otherwise only the
            // main-menu button is drawn, centred.
            if (g.partida.nCity == -1 || g.partida.nLevel >= 5)
            {
                nextLevel = false;
            }
            else
            {
                nextLevel = Level.mapShips(g.partida.nCity, g.partida.nLevel + 1);
            }
            

            if (g.partida.nCity == -1)
            {
                Gui.OptionButton.drawButton("continueTutorial", "continue", g.guiWidth * 2 / 4, 340);
            
            }
            else if (nextLevel)
            {
                Gui.OptionButton.drawButton("exit", "mainMenu", g.guiWidth / 4, 340);
                Gui.OptionButton.drawButton("nextLevel", "nextLevel", g.guiWidth * 3 / 4, 340);
            }
            else
            {
                Gui.OptionButton.drawButton("exit", "mainMenu", g.guiWidth * 2 / 4, 340);
            }

            drawBottomInfo();
        }

        /// <summary>
        /// Turns the overall score into five stars. fullCompletePos is the score scaled to 0..5,
        /// and each star i receives fullCompletePos - i as its fill. For example, 30 of 50 gives
        /// 3.0, so stars 0 to 2 receive 3, 2 and 1, star 3 receives 0, and star 4 receives -1. A
        /// full dark-red star is always drawn beneath each one.
        /// </summary>
        private static void drawScore(int x, int y)
        {
            var spriteBatch = g.spriteBatch;
            var menuFont = g.menuFont;
            int i;
            float stars, maxStars;

            g.progress.computeGameScore(out stars, out maxStars);


            float fullCompletePos = 5 * stars / maxStars;

            menuFont.print(spriteBatch, x + 80, y - 20, "Total score:", Snippets.PrintFlags.Centered);

            for (i = 0; i < 5; i++)
            {
                var rect = new Rectangle(x + i * 32, y, MenuGfx.star.Width, MenuGfx.star.Height);
                GTools.drawStar(rect, 1, new Color(128, 0, 0));
                GTools.drawStar(rect, fullCompletePos - i, Color.Yellow);
            }

            menuFont.print(spriteBatch, x + 80, y + 40, String.Format("{0}/{1}", (int)stars, (int)maxStars), Snippets.PrintFlags.Centered);
        }

        /// <summary>
        /// Prints the level counters centred on x. Kills are at y, hostages at y + 30 (squeezed to
        /// 0.8 width), secrets at y + 60, and the bonus at y + 90. When there is a bonus,
        /// everything moves up 12 px to fit the extra line.
        /// </summary>
        private static void drawLevelReport(int x)
        {
            const int subInfo = 30;
            int i;
            string str;
            int y = 220;
            int yOffset = subInfo;

            if (g.partida.cashBonus > 0)
            {
                y -= 12;
            }

            str = String.Format("{2}: {0}/{1}", g.partida.rescued, g.level.nHostages, g.tUP("rescuedHostages"));
            g.defaultFont.withScale(new Vector2(0.8f, 1f)).print(g.spriteBatch,
                x, y + yOffset, str, Snippets.PrintFlags.Centered);

            if (!pcfg.railModeVersion)
            {
                str = String.Format("{2}: {0}/{1}", g.partida.nKills, g.level.nEnemies +
                    g.partida.nEnemiesGenerated, g.tUP("kills"));
                g.defaultFont.print(g.spriteBatch, x, y, str, Snippets.PrintFlags.Centered);

                str = String.Format("{2}: {0}/{1}", g.partida.nSecretsRevealed, g.level.nSecrets, g.tUP("secrets"));
                g.defaultFont.print(g.spriteBatch, x, y + subInfo * 2, str, Snippets.PrintFlags.Centered);
            }


            if (g.partida.cashBonus > 0)
            {
                str = String.Format("{2}: {0} {1}", g.partida.cashBonus, "▼", "BONUS");
                g.defaultFont.print(g.spriteBatch, x, y + subInfo*3, str, Snippets.PrintFlags.Centered);
            }

            //Stars
            for (i = 0; i < 5; i++)
            {
                // Star row starts at x - guiWidth / 2 + 310 and steps 36 px. With the report
                // centred at guiWidth / 2 it starts at 310; with the report at guiWidth / 4, the
                // row moves left by a quarter of the GUI width. Each star receives
                // g.partida.finalStarScore - i as its fill.
                var rect = new Rectangle(x - g.guiWidth / 2 + 380 - 70 + i * 36, 152, MenuGfx.star.Width, MenuGfx.star.Height);
                GTools.drawStar(rect, 1, new Color(128, 0, 0));
                GTools.drawStar(rect, g.partida.finalStarScore - i, Color.Yellow);
            }
        }

        /// <summary>
        /// Shows only the localized "TIME UP" text, centred at 1.5x scale. No buttons are placed,
        /// which matches updateMenus ignoring all input on this screen.
        /// </summary>
        private static void showOnlineEndGame()
        {
            var spriteBatch = g.spriteBatch;

            string text = (Snippets.Lang.getText("TIME UP"));

            g.menuFont.setScale(1.5f);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, g.guiHeight / 2 - 12, text, Snippets.PrintFlags.Centered | Snippets.PrintFlags.VCentered);
        }

        /// <summary>
        /// Advances the map every frame before checking actions. Both closeMenu and back return
        /// straight to play.
        /// </summary>
        public static void updateMenusMap()
        {
            GameMap.update();

            string snippetsMenuAction;
            if (Snippets.MenuGenerator.RtUpdate(out snippetsMenuAction))
            {
                switch (snippetsMenuAction)
                {
                    case "closeMenu":
                        Sound.playSfx(Sound.accept);
                        g.partida.ingameMenu = IngameMenuType.None;
                        Control.disableTouchUntilFingersOut();
                        break;
                    case "back":
                        Sound.playSfx(Sound.accept);
                        g.partida.ingameMenu = IngameMenuType.None;
                        Control.disableTouchUntilFingersOut();
                        break;
                }
            }
        }

        private static void showMapMenu()
        {
            int y = 90;

            // The GUI sprite batch is ended so GameMap.render runs outside it. The batch is then
            // reopened so the back button can be drawn on top.
            g.spriteBatch.End();
            GameMap.render();
            GTools.beginGuiSpriteBatch();

            y = 290;

            MenuGfx.addBackButton("back", g.guiWidth - 110, y);
        }

        /// <summary>
        /// Handles shop purchases. Back only sets g.backPressed, so the next updateMenus turns it
        /// into a return to the pause menu.
        /// </summary>
        public static void updateMenusShop()
        {
            string snippetsMenuAction;
            if (Snippets.MenuGenerator.RtUpdate(out snippetsMenuAction))
            {
                switch (snippetsMenuAction)
                {
                    case "closeMenu":
                        g.partida.ingameMenu = IngameMenuType.None;
                        Control.disableTouchUntilFingersOut();
                        popupType = IngameMenuPopupType.None;
                            
                        Sound.playSfx(Sound.accept); 
                        break;

                    case "back":
                        g.backPressed = true;
                        break;

                    // Each buy adds a fixed amount: 20 normal, 5 shotgun or 1 missile bullet for
                    // Price(1). Cells cost Price(0, 1) and add 600, which the button labels FULL.
                    case "buyBullet0":
                        processBuyBullet(AmmoType.NormalBullet, new Price(1), 20);
                        break;

                    case "buyBullet1":
                        processBuyBullet(AmmoType.EscopetaBullet, new Price(1), 5);
                        break;

                    case "buyBullet2":
                        processBuyBullet(AmmoType.MissileBullet, new Price(1), 1);
                        break;

                    case "buyBullet3":
                        processBuyBullet(AmmoType.CellBullet, new Price(0,1), 600);
                        break;

                    // Health can be bought only below 100. The price comes from PriceManager for
                    // the current hp. The added 25 is capped at GTools.getMaxHealth(), so hp 90
                    // rises to 115 and is then cut to the maximum.
                    case "life":
                        if (g.player.hp < 100f)
                        {
                            Price price = PriceManager.get25HealthPrice(g.player.hp);
                            if (MoneyManager.canSpend(price))
                            {
                                MoneyManager.spend(price);
                                g.player.hp += 25;
                                if (g.player.hp > GTools.getMaxHealth())
                                {
                                    g.player.hp = GTools.getMaxHealth();
                                }
                                Sound.playSfx(Sound.purchaseItem);
                            }
                            else
                            {
                                showPopupToChangeOrPurchase();
                            }
                        }
                        else
                        {
                            showPopup(IngameMenuPopupType.FullHealth, Sound.back);
                        }
                        break;

                    // Armor can be bought below 200, and the added 25 is capped at 200. For
                    // example, 190 becomes 215 and then 200.
                    case "armor":
                        if (g.player.armor < 200f)
                        {
                            Price price = PriceManager.get25ArmorPrice(g.player.armor);
                            if (MoneyManager.canSpend(price))
                            {
                                MoneyManager.spend(price);
                                g.player.armor += 25;
                                if (g.player.armor > 200f)
                                {
                                    g.player.armor = 200f;
                                }
                                Sound.playSfx(Sound.purchaseItem);
                            }
                            else
                            {
                                showPopupToChangeOrPurchase();
                            }
                        }
                        else
                        {
                            showPopup(IngameMenuPopupType.FullArmor, Sound.back);
                        }
                        break;

                    case "special":
                        g.partida.ingameMenu = IngameMenuType.SpecialShop;
                        Sound.playSfx(Sound.accept);
                        break;
                }
            }
        }

        private static void showPopup(IngameMenuPopupType _popupType, SoundEffect effect)
        {
            Sound.playSfx(effect);
            popupType = _popupType;
        }

        /// <summary>
        /// After a failed purchase, picks the popup to show: converting cash if the player has any,
        /// else an in-app purchase if available, else a no-money notice.
        /// </summary>
        private static void showPopupToChangeOrPurchase()
        {
            Sound.playSfx(Sound.pickItem2);

            if (MoneyManager.getTotalCash() > 0)
            {
                popupType = IngameMenuPopupType.ConvertCash;
            }
            else if (g.inAppManager.isAvailable)
            {
                popupType = IngameMenuPopupType.InAppPurchase;
            }
            else
            {
                popupType = IngameMenuPopupType.NoMoney;
            }
        }

        /// <summary>
        /// When this ammo type is already at its maximum, the tap returns silently, with no charge
        /// and no sound.
        /// </summary>
        private static void processBuyBullet(AmmoType at, Price price, int amount)
        {
            if (g.player.getRemainingBullets(at) >= g.player.getMaxBullets(at))
            {
                return;
            }

            if (MoneyManager.canSpend(price))
            {
                MoneyManager.spend(price);
                g.player.addAmmo(at, amount);
                Sound.playSfx(Sound.purchaseItem);
            }
            else
            {
                showPopupToChangeOrPurchase();
            }
        }

        /// <summary>
        /// x is the button's centre, moved left by half the holder width minus 2. The invisible hit
        /// area is 8 px smaller than the holder. headString is right-aligned at x + 75 with the
        /// icon just after it, vertically centred and shifted by iconOffset. The price shows coins
        /// when price.cash is 0, otherwise cash.
        /// </summary>
        private static void drawGenericPurchaseButton(string menuID, int x, int y, string headString, Price price, Rectangle rect, int iconOffset = 0)
        {
            var texture = g.img.menuTexture;
            var spriteBatch = g.spriteBatch;
            int texHeight = MenuGfx.optionHolder.Height;
            int texWidth = MenuGfx.optionHolder.Width;
            Rectangle src;

            x -= (texWidth / 2)-2;

            src = MenuGfx.optionHolder;
            spriteBatch.Draw(texture, new Vector2(x, y), src, Color.White);
            Gui.InvisibleButton.place(menuID, x, y, src.Width - 8, src.Height - 8, false);

            g.menuFont.print(spriteBatch, x + 75, y + 14, headString, Snippets.PrintFlags.RightAlign);

            src = rect;

            var posX = x + 75 + iconOffset;
            int posY = y - 6 + (texHeight / 2) - (src.Height / 2);
            spriteBatch.Draw(texture, new Vector2(posX, posY), src, Color.White);

            if (price.cash == 0)
            {
                g.menuFont.print(spriteBatch, x + 175, y + 14, price.coins.ToString(), Snippets.PrintFlags.RightAlign);
                spriteBatch.Draw(texture, new Vector2(x + 170, y + 10), MenuGfx.coinIcon, Color.White);
            }
            else
            {
                g.menuFont.print(spriteBatch, x + 175, y + 14, price.cash.ToString(), Snippets.PrintFlags.RightAlign);
                spriteBatch.Draw(texture, new Vector2(x + 170, y + 10), MenuGfx.cashIcon, Color.White);
            }
        }

        /// <summary>
        /// Ammo buttons fill a left column at x 200, one only for each owned weapon. Rows are fixed
        /// by weapon, so a missing weapon leaves an empty row. Health and armor sit in a right
        /// column. The specials button appears only offline, outside the tutorial, and when in-app
        /// purchases are available.
        /// </summary>
        private static void showShopMenu()
        {
            var t = g.img.menuTexture;
            var spriteBatch = g.spriteBatch;
            int x, y;
            const int ySpacing = 62;

            GTools.drawMenuBase("shop", -16);

            MenuGfx.addBackButton("back", 10, 90);


            x = 200;
            y = 170;

            drawGenericPurchaseButton("buyBullet0", x, y, "+20", new Price(1), MenuGfx.bulletIcon1);

            if (g.player.hasWeapon[(int)WeaponType.Escopeta1])
            {
                drawGenericPurchaseButton("buyBullet1", x, y + ySpacing, "+5", new Price(1), MenuGfx.bulletIcon3);
            }
            if (g.player.hasWeapon[(int)WeaponType.Missile])
            {
                drawGenericPurchaseButton("buyBullet2", x, y + ySpacing * 2, "+1", new Price(1), MenuGfx.bulletIcon2, 3);
            }
            if (g.player.hasWeapon[(int)WeaponType.Railgun])
            {
                drawGenericPurchaseButton("buyBullet3", x, y + ySpacing * 3, "FULL", new Price(0, 1), MenuGfx.batteryIcon, 2);
            }
            

            x = g.guiWidth*3/4 - 30;

            drawGenericPurchaseButton("life", x, y, "+25", PriceManager.get25HealthPrice(g.player.hp), MenuGfx.heartIcon);
            drawGenericPurchaseButton("armor", x, y + ySpacing, "+25", PriceManager.get25ArmorPrice(g.player.armor), MenuGfx.armorIcon);

            //SPECIALS
            if (!g.partida.onlineGame && g.inAppManager.isAvailable && g.partida.nCity != -1)
            {
                Gui.OptionButton.drawButton("special", g.tUP("specialsShop"), x, y + ySpacing * 3);
            }

            drawBottomInfo();
        }

        /// <summary>
        /// On success, ORs the flag into the stored flags for the current difficulty, city and
        /// level. Show Secrets also sets g.partida.showSecrets so it takes effect at once. A
        /// failure always opens the InAppPurchase popup.
        /// </summary>
        private static void specialShopPurchase(Price price, LevelFlags flagType)
        {
            if (MoneyManager.canSpend(price))
            {
                MoneyManager.spend(price);
                int flags = g.progress.getLevelFlags(g.partida.dificultat, g.partida.nCity, g.partida.nLevel);
                flags |= (int)flagType;
                g.progress.setLevelFlags(g.partida.dificultat, g.partida.nCity, g.partida.nLevel, flags);
                Sound.playSfx(Sound.purchaseItem);

                if (flagType == LevelFlags.ShowSecretsPurchased)
                {
                    g.partida.showSecrets = true;
                }
            }
            else
            {
                Sound.playSfx(Sound.pickItem2);
                popupType = IngameMenuPopupType.InAppPurchase;
            }
        }

        /// <summary>
        /// Here back returns directly to the shop, not through g.backPressed, which would lead to
        /// the pause menu.
        /// </summary>
        public static void updateMenusSpecialShop()
        {
            string snippetsMenuAction;
            if (Snippets.MenuGenerator.RtUpdate(out snippetsMenuAction))
            {
                switch (snippetsMenuAction)
                {
                    case "dmg":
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

                    case "closeMenu":
                        g.partida.ingameMenu = IngameMenuType.None;
                        Control.disableTouchUntilFingersOut();
                        popupType = IngameMenuPopupType.None;
                        Sound.playSfx(Sound.accept);
                        break;

                    case "back":
                        g.partida.ingameMenu = IngameMenuType.Shop;
                        Sound.playSfx(Sound.accept);
                        break;
                }
            }
        }

        /// <summary>
        /// Once the flag is set for this level, the button gets an empty id and an "↔" mark in
        /// place of its price. No case in updateMenusSpecialShop matches an empty key, so it cannot
        /// be bought again.
        /// </summary>
        static void drawButton(string id, string text, string priceText, int x, int y, LevelFlags flagType)
        {
            const int width = 320;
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
        /// Splits the text on '\n' and prints each line centred at three quarters of the GUI width,
        /// 15 px apart, at 0.75 scale.
        /// </summary>
        private static void drawHint(int y, string str)
        {

            int i;
            string[] strs;
            strs = str.Split('\n');

            g.menuFont.setScale(0.75f);    
            for (i = 0; i < strs.Length; i++ )
            {
                g.menuFont.print(g.spriteBatch, g.guiWidth * 3 / 4, y + i * 15, strs[i], Snippets.PrintFlags.Centered | Snippets.PrintFlags.VCentered);
            }
        }

        /// <summary>
        /// Four special offers sit in a 62 px column, each with its explanation 10 px lower on the
        /// same row. Rail mode moves the list down one row and drops keys and secrets, leaving half
        /// damage and double ammo.
        /// </summary>
        private static void showSpecialShopMenu()
        {
            var spriteBatch = g.spriteBatch;
            int x, y;
            const int ySpacing = 62;

            GTools.drawMenuBase("specialsShop", -16);

            x = g.guiWidth/4+20;
            y = 180;

            if (pcfg.railModeVersion)
            {
                y += ySpacing;
            }

            MenuGfx.addBackButton("back", 10, 90);

          

            drawButton("dmg", g.t("halfDamage"), "   2 ▼", x, y, LevelFlags.HalfDamagePurchased);

            drawButton("ammo", g.t("doubleAmmo"), "   2 ▼", x, y + ySpacing, LevelFlags.DoubleAmmoPurchased);

            if (!pcfg.railModeVersion)
            {
                drawButton("keys", g.t("allKeys"), "     2 ▼", x, y + ySpacing * 2, LevelFlags.AllKeysPurchased);

                drawButton("secrets", g.t("showSecrets"), "   1 ▼", x, y + ySpacing * 3, LevelFlags.ShowSecretsPurchased);
            }

            drawHint(y + 10, g.t("halfDamageExplanation"));
            drawHint(y + 10 + ySpacing, g.t("doubleAmmoExplanation"));

            if (!pcfg.railModeVersion)
            {
                drawHint(y + 10 + ySpacing * 2, g.t("allKeysExplanation"));
                drawHint(y + 10 + ySpacing * 3, g.t("showSecretsExplanation"));
            }

            drawBottomInfo();
        }
    }
}

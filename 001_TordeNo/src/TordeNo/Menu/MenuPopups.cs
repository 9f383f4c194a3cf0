/*
 * A single menu class shows any of several modal messages, chosen by the MenuPopupType passed to
 * the constructor. Draw dispatches to the drawing method for that type, which prints the text and
 * places buttons with ids. Update handles every id in one switch, whichever popup is showing. Many
 * choices close the popup by setting g.backPressed, which the start of the next updatePopupMenu
 * turns into a back step with its sound.
 */
using System;
using Microsoft.Xna.Framework;
using Snippets;
using Com.Google.Android.Gms.Games;

namespace TordeNo.Menu
{
    class MenuPopups: GenericMenu
    {
        /// <summary>
        /// Fixed for the lifetime of the menu. It selects both the drawing method and, through the
        /// button ids drawn, which cases in the switch can fire.
        /// </summary>
        MenuPopupType menuType;

        #region loading
        public MenuPopups(MenuPopupType type)
        {
            menuType = type;
        }

        public override void Initialize()
        {
        }
        #endregion

        #region draw
        public override void Draw(TordeNoTime gameTime)
        {
            drawPopupMenu(menuType);
        }

        #endregion

        public override void Update(TordeNoTime gameTime)
        {
            updatePopupMenu(menuType);
            // Update does not use the return value of updatePopupMenu.
            base.Update(gameTime);
        }

        #region update
        /// <summary>
        /// Returns false when a handled id was pressed. It returns true otherwise, including on
        /// frames with no press at all.
        /// </summary>
        public bool updatePopupMenu(MenuPopupType type)
        {
            // This also catches a flag set by one of the buttons below on an earlier frame.
            if (g.backPressed)
            {
                g.backPressed = false;
                Sound.playSfx(Sound.back);
                g.menuManager.back();
            }

            string buttonPressed;
            if (MenuGenerator.RtUpdate(out buttonPressed))
            {
                switch (buttonPressed)
                {
                    case "okOnline":
                    // Closing is deferred through the flag to the next update.
                    case "dismissMessage":
                        g.backPressed = true;
                        return false;
                    case "okShowLeaderboards":
                        g.backPressed = true;
                        // Signs in, then opens leaderboard 0. The popup closes on the next update.
                        g.gamesServices.SignInClicked();
                        LeaderboardManager.showLeaderboard(0);
                        return false;
                    case "easyControl":
                        // Easy turns off up-down targeting and hard turns it on. Both record the
                        // choice as a tracking event and go back at once with the back sound,
                        // rather than through the flag.
                        g.cfg.allowUpDownTargetting = false;
                        TrackerManager.trackEvent("updowndif", "easy", "");
                        Sound.playSfx(Sound.back);
                        g.menuManager.back();
                        return false;
                    case "hardControl":
                        g.cfg.allowUpDownTargetting = true;
                        TrackerManager.trackEvent("updowndif", "hard", "");
                        Sound.playSfx(Sound.back);
                        g.menuManager.back();
                        return false;
                    case "convertCoins":
                        // Spends Price(0, 1), grants 100 in-game coins and advances the
                        // Convert50Cash trophy by 1. The popup stays open, so the conversion can
                        // be repeated.
                        MoneyManager.spend(new Price(0, 1));
                        MoneyManager.receiveIngameCoins(100);
                        TrophyManager.updatePicks(TrophyType.Convert50Cash, 1, true);
                        Sound.playSfx(Sound.accept);
                        return false;
                    case "continueTombstone":
                        Sound.playSfx(Sound.accept);
                        // If loading the saved tombstone fails, the popup is replaced by city
                        // selection. On success, this case leaves the menu stack untouched.
                        if (!GameStorage.loadTombstone())
                        {
                            g.menuManager.replaceMenu(new MenuCities());
                        }
                        return false;
                    case "startNewGame":
                        Sound.playSfx(Sound.accept);
                        g.menuManager.replaceMenu(new MenuCities());
                        return false;
                    case "rateGame":
                        // ratedUs is set before the rating page is opened.
                        g.cfg.ratedUs = true;
                        TrackerManager.trackEvent("rateUs", "yes", "");
                        Tools.rateGame("");
                        Sound.playSfx(Sound.back);
                        g.menuManager.back();
                        return false;
                    case "noRateGame":
                        g.backPressed = true;
                        TrackerManager.trackEvent("rateUs", "no", "");
                        return false;
                    case "whatever":
                        // Loads the level and starts play directly, without changing the menu
                        // stack here.
                        g.game.loadLevel();
                        g.mainFSM.initPlay();
                        Sound.playSfx(Sound.back);
                        return false;
                }
            }
            return true;
        }
        #endregion

        public void drawPopupMenu(MenuPopupType type)
        {
            MenuGenerator.RtDraw();
            MenuMain.drawBackground();
            switch (type)
            {
                case MenuPopupType.InAppPurchaseMoney:
                    IngameMenuPopup.inAppDraw(0);
                    break;
                case MenuPopupType.TotalScore:
                    totalScoreInfo();
                    break;
                case MenuPopupType.MoreStarsNeeded:
                    notEnoughStars();
                    break;
                case MenuPopupType.LevelNotDoneYet:
                    levelNotDone();
                    break;
                case MenuPopupType.PlayTombstone:
                    askPlayTombstone();
                    break;
                case MenuPopupType.OnlineTemporal:
                    tellOnlineTemporal();
                    break;
                case MenuPopupType.RateUs:
                    askRateUs();
                    break;
                case MenuPopupType.CashLoginBonus:
                    cashLoginBonus();
                    break;
                case MenuPopupType.History0:
                    gameHistory0();
                    break;
                case MenuPopupType.UpDownRequest:
                    upDownControl();
                    break;
            }
        }

        /// <summary>
        /// Passes the key through g.t, removes tabs and carriage returns, and turns newlines into
        /// spaces, so wrapping depends only on the 480 px width. Each resulting line is printed
        /// centred, dy apart starting at y; for example, three lines at y 190 with dy 26 land at
        /// 190, 216 and 242.
        /// </summary>
        private void printText(int y, int dy, string str)
        {
            str = g.t(str);
            str = str.Replace("\t", "").Replace("\r", "").Replace("\n", " ");

            string[] c = g.menuFont.splitText(str, 480, Vector2.One);
            for (int i = 0; i < c.Length; i++)
            {
                string trr = c[i].Replace("\t", "").Replace("\r", "");
                g.menuFont.print(g.spriteBatch, g.guiWidth / 2, y + dy * i, trr, PrintFlags.Centered);
            }
        }

        private void printFormattedText(int y, int dy, string str)
        {
            str = g.t(str);
            string[] c = g.menuFont.splitText(str, 480, Vector2.One);
            for (int i = 0; i < c.Length; i++)
            {
                string trr = c[i].Replace("\t", "").Replace("\r", "");
                g.menuFont.print(g.spriteBatch, g.guiWidth / 2, y + dy * i, trr, PrintFlags.Centered);
            }
        }

        /// <summary>
        /// A label wider than 200 px gets a 320-wide expanded button that squeezes its text. Any
        /// other label uses the standard holder width.
        /// </summary>
        private void variableWidthButton(int x, int y, string id, string text)
        {
            if ((int)g.menuFont.getTextWidth(text) > 200)
            {
                TordeNo.Gui.OptionButton.drawExpandedButton(id, text, x, y, 320);
            }
            else
            {
                TordeNo.Gui.OptionButton.drawButton(id, text, x, y);
            }
        }

        /// <summary>
        /// Draws two buttons on the same row, centred at one quarter and three quarters of the GUI
        /// width.
        /// </summary>
        private void twoOptions(int y, string id1, string text1, string id2, string text2)
        {
            text1 = Lang.getText(text1);
            text2 = Lang.getText(text2);

            variableWidthButton(g.guiWidth / 4, y, id1, text1);
            variableWidthButton(g.guiWidth * 3 / 4, y, id2, text2);
        }

        private void okButton(int y, string id1, string text1)
        {
            variableWidthButton(g.guiWidth / 2, y, id1, text1);
        }

        void totalScoreInfo()
        {
            GTools.drawMenuBase("Total score", -20);
            printText(120, 21, "scoreInfo");
            // This OK uses the okShowLeaderboards id, so dismissing the popup also opens the
            // leaderboard.
            okButton(360, "okShowLeaderboards", "OK");
            IngameMenu.drawBottomInfo(2);
        }

        void levelNotDone()
        {
            GTools.drawMenuBase("Coming soon", -10);
            printText(190, 26, "levelNotDone");
            okButton(360, "dismissMessage", "OK");
            IngameMenu.drawBottomInfo(2);
        }

        void notEnoughStars()
        {
            GTools.drawMenuBase("10 stars required", -10);
            printText(190, 26, "notEnoughStars");
            okButton(360, "dismissMessage", "OK");
            IngameMenu.drawBottomInfo(2);
        }

        void askPlayTombstone()
        {
            GTools.drawMenuBase("gameNotFinished", -10);
            string msg = Lang.getText("unfinishedLevel");

            printText(190, 26, msg);

            twoOptions(360, "continueTombstone", "yesContinue", "startNewGame", "noNewGame");
        }

        void tellOnlineTemporal()
        {
            GTools.drawMenuBase("online", -10);
            printText(160, 26, "onlineBeta");
            okButton(360, "okOnline", "OK");
            IngameMenu.drawBottomInfo(2);
        }

        void askRateUs()
        {
            GTools.drawMenuBase("rateUs", -10);
            // g.sobRateUs selects which of the two text keys is shown.
            if (g.sobRateUs)
            {
                printText(190, 26, "rateUsFullText");
            }
            else
            {
                printText(190, 26, "rateUsIOSANDROID");

            }
            twoOptions(360, "rateGame", "rateUs", "noRateGame", "no");
        }

        void cashLoginBonus()
        {
            // Darkens the whole GUI with black at alpha 192 before the panel is drawn.
            RectangleDrawer.draw(g.spriteBatch, new Rectangle(0, 0, g.guiWidth, g.guiHeight), new Color(0, 0, 0, 192), -1);
            GTools.drawMenuBase("LOGIN BONUS", -10);
            string msg;
            // The 1.5 scale is set on the shared menuFont and applies to the prints below because
            // they pass the Scale flag.
            g.menuFont.setScale(1.5f);
            msg = "Thanks for coming back!";
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 190, msg, PrintFlags.Centered | PrintFlags.Scale);
            msg = "+ 1 FREE ▼ !!";
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 250, msg, PrintFlags.Centered | PrintFlags.Scale);
            okButton(360, "dismissMessage", "OK");
        }

        void gameHistory0()
        {
            GTools.drawMenuBase("Zombie Rail Shooter", -10);
            printText(160, 26, "welcomeMessage");
            // This OK sends "whatever", which loads the level and starts play.
            okButton(360, "whatever", "ok");
            IngameMenu.drawBottomInfo(2);
        }

        void upDownControl()
        {
            GTools.drawMenuBase("Control", -10);
            printText(160, 26, "upDownMessage");
            // Hard is placed on the left and easy on the right.
            twoOptions(360, "hardControl", "hard", "easyControl", "easy");
        }
    }
}

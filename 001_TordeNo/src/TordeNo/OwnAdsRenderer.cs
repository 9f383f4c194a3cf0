/*
 * Draws a full-screen house ad with an image and three option buttons. startDisplayAd creates the
 * renderer, counts the showing and installs it in g.ownAdsControl, where it stays until dismissAd
 * clears it. Draw renders the menu background and generated menu, then the ad panel. If drawing
 * fails, the ad is backed out of.
 */
using System;
using Microsoft.Xna.Framework;
using Snippets;
using TordeNo.Gui;

namespace TordeNo
{
    class OwnAdsRenderer : OwnAdsControlHelper
    {
        NineWayButton nwContainer;

        /// <summary>
        /// Makes sure the stack trace of a drawing failure is logged at most once per renderer.
        /// </summary>
        bool dummySentException = false;

        public OwnAdsRenderer(AdElement ad, bool _isExitAd)
        {
            this.ad = ad;
            this.isExitAd = _isExitAd;

            adShownCount++;

            Rectangle container = MenuGfx.container;
            var rects = NineWayButton.createRectanglesFromCuttingPositions(32, 32, -32, -32, container.Width, container.Height);
            nwContainer = new NineWayButton(g.img.menuTexture, container, rects);
        }

        protected override void playBackSound()
        {
            Sound.playSfx(Sound.back);
        }

        public static OwnAdsRenderer startDisplayAd(AdElement ad, bool isExitAd)
        {
            OwnAdsRenderer adControl = new OwnAdsRenderer(ad, isExitAd);
            g.ownAdsControl = adControl;

            return adControl;
        }

        protected override void dismissAd()
        {
            g.ownAdsControl = null;
        }

        /// <summary>
        /// Builds the nine-slice container again on every draw and stretches it over the screen
        /// below y = 55. Buttons sit in a column at three quarters of the GUI width minus 5 (800 →
        /// 595), on rows 180, 260 and 340.
        /// </summary>
        void renderOptions(TordeNoTime gameTime)
        {
            int textSpacing = 80;
            int yoffset = 180;

            try
            {
                Rectangle container = MenuGfx.container;
                var rects = NineWayButton.createRectanglesFromCuttingPositions(32, -32, 32, -32, container.Width, container.Height);
                nwContainer = new NineWayButton(g.img.menuTexture, container, rects);
                Rectangle fator = new Rectangle(0, 55, g.guiWidth, g.guiHeight - 36);
                nwContainer.draw(g.guiSpriteBatch, fator, Color.White);

                if (ad.tex != null)
                {
                    fator = new Rectangle(34, 84, 382, 382);
                    g.guiSpriteBatch.Draw(ad.tex, fator, Color.White);

                    // An invisible "try" button over the 382×382 image makes tapping the image act
                    // like the try button.
                    InvisibleButton.place("try", fator);
                }

                int x = g.guiWidth * 3 / 4 - 5;
                OptionButton.drawExpandedButton("try", "tryFreeGame", x, yoffset, 328);
                OptionButton.drawExpandedButton("moreGames", "moreGames", x, yoffset + textSpacing, 260);

                // The third button is "no thanks" unless this is the exit ad and exiting is
                // allowed. In that case it offers exit instead.
                if (!isExitAd || !pcfg.exitAllowed)
                {
                    OptionButton.drawExpandedButton("back", "noThanks", x, yoffset + textSpacing * 2, 260);
                }
                else
                {
                    OptionButton.drawExpandedButton("exit", g.tUP("exit"), x, yoffset + textSpacing * 2, 260);
                }
            }
            catch (Exception e)
            {
                // Any failure while drawing triggers back, so the ad closes instead of failing on
                // every frame.
                g.backPressed = true;

                if (!dummySentException)
                {
                    dummySentException = true;
                    Networking.NetSend.debugLog(-1, CrashReportHelper.getStackTrace(e), "DEBUG_LOG");
                }
            }
        }

        public override void Draw(TordeNoTime gt)
        {
            GTools.beginGuiSpriteBatch();
            Menu.MenuMain.drawBackground();
            
            MenuGenerator.RtDraw();

            renderOptions(gt);

            g.spriteBatch.End();
        }
    }
}

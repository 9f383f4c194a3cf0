/*
 * Lets the player pick a country flag from a scrollable, alphabetised list. Initialize keeps the
 * country codes that have flag art, converts them to names and sorts them. Draw walks the names,
 * maps each back to its code and places an invisible button keyed by that code, so Update receives
 * codes. A first tap on a country only highlights it; a second tap on the same one saves it to
 * g.cfg and sends it as the online flag. Scrolling comes from gestures in control, and Draw clamps
 * the offset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Snippets;
using System.Linq;

namespace TordeNo.Menu
{
    class MenuSelectFlag:GenericMenu
    {
        /// <summary>
        /// Scroll offset in pixels. Draw keeps it at or below zero and pulls it back when the end
        /// of the list rises above y=300.
        /// </summary>
        float yPos;
        /// <summary>
        /// Scroll velocity, added to yPos each frame and reduced by 5% per frame.
        /// </summary>
        float ySpeed;
        List<string> countryList;
        /// <summary>
        /// Country code under the highlight; it starts as the saved selection.
        /// </summary>
        string currentlySelectedCountry;

        public override void Initialize()
        {
            yPos = 0;
            ySpeed = 0;

            countryList = new List<string>();
            List<string> list = CountryHelper.getCountryCodeList();
            List<string> codeList = new List<string>();
            for (int i = 0; i < list.Count(); i++)
            {
                string country = list[i];
                if (Flags.getFlagInfo(list[i]) != null)
                {
                    codeList.Add(country);
                }
            }
            foreach (string s in codeList)
            {
                countryList.Add(CountryHelper.getCountryName(s));
            }
            // Sorting by country name groups the names by first letter for the headers drawn in
            // Draw.
            countryList.Sort((s1, s2) => s1.CompareTo(s2));

            currentlySelectedCountry = g.cfg.selectedCountry;
        }

        public override void Update(TordeNoTime gameTime)
        {
            string clickKey;
            if (MenuGenerator.RtUpdate(out clickKey))
            {
                switch (clickKey)
                {
                    // These keys are accepted but do nothing.
                    case "ok":
                    case "board":
                        break;
                    case "cancel":
                        g.backPressed = true;
                        break;
                    case "noflag":
                        g.cfg.selectedCountry = "";
                        TordeNo.Networking.NetSend.setOnlineFlag("");
                        g.backPressed = true;
                        break;
                    // Any other key is a country code from Draw's buttons. A selection is
                    // confirmed only when the tap hits the code that is already highlighted.
                    default:
                        if (currentlySelectedCountry == clickKey)
                        {
                            g.cfg.selectedCountry = clickKey;
                            TordeNo.Networking.NetSend.setOnlineFlag(g.cfg.selectedCountry);
                            g.backPressed = true;
                        }
                        else
                        {
                            Sound.playSfx(Sound.back);
                            currentlySelectedCountry = clickKey;
                        }
                        break;
                }
            }
            // This is checked after the click switch, so a cancel, confirm or no-flag choice
            // closes the menu in the same frame.
            if (g.backPressed)
            {
                g.backPressed = false;
                g.menuManager.back();
                Sound.playSfx(Sound.back);
            }

            control(gameTime);
        }
        /// <summary>
        /// Drag deltas move the list directly. Flicks add 2% of their delta as velocity, which then
        /// decays; e.g. a flick of 1000 adds 20 pixels per frame, then 19, then 18.05, and so on.
        /// </summary>
        void control(TordeNoTime gt)
        {
            foreach (GestureSample gs in GestureManager.gestureList)
            {
                if (gs.GestureType == GestureType.FreeDrag)
                {
                    yPos += gs.Delta.Y;
                }
                if (gs.GestureType == GestureType.Flick)
                {
                    ySpeed += gs.Delta.Y * 0.02f;
                }
            }

            yPos += ySpeed;
            ySpeed *= 0.95f;
        }

        public override void Draw(TordeNoTime gt)
        {
            const int y0 = 60;
            int y;
            int cn;
            string currentChar = "";

            MenuMain.drawBackground(Color.Gray);
            MenuGenerator.RtDraw();

            if (yPos > 0)
                yPos = 0;
            y = (int)yPos + 100;

            g.menuFont.setScale(2);
            g.menuFont.print(g.spriteBatch, 26, y + 12, "SELECT FLAG", PrintFlags.Scale);
            y += 80;

            for (cn = 0; cn < countryList.Count(); cn++)
            {
                string country = countryList[cn];
                string countryCode = CountryHelper.getCountryCode(country);

                // A new first letter draws an 80-pixel header before the row.
                if (currentChar != country.Substring(0, 1))
                {
                    currentChar = country.Substring(0, 1);
                    g.menuFont.setScale(2);
                    g.menuFont.print(g.spriteBatch, 26, y + 12, currentChar, PrintFlags.Scale);
                    y += 80;
                }

                // Rows far above the screen are not drawn but still advance y, and the loop stops
                // at the first row below the screen.
                if (y < -100)
                {
                    y += y0;
                    continue;
                }
                if (y > g.screenHeight)
                    break;

                if (countryCode == currentlySelectedCountry)
                {
                    RectangleDrawer.draw(g.spriteBatch, new Rectangle(0, y - 14, g.guiWidth, y0), new Color(0, 0, 128), -1);
                }

                Flag flag = Flags.getFlagInfo(countryCode);

                Rectangle rect = new Rectangle();
                rect.X = 16;
                rect.Y = y;
                rect.Width = flag.rect.Width;
                rect.Height = flag.rect.Height;

                g.spriteBatch.Draw(Flags.flagTexture, rect, flag.rect, Color.White);

                int py = y + (rect.Height - g.defaultFont.getFontHeight()) / 2;

                g.defaultFont.print(g.spriteBatch, 96, py, country);
                Gui.InvisibleButton.place(countryCode, 0, y, 256, flag.rect.Height);

                y += y0;
            }

            // The offset is pushed down only when every row was laid out and the last one ended
            // above y=300, so the end of the list cannot scroll above that line.
            if (cn == countryList.Count() && y < 300)
            {
                yPos += 300 - y;
            }

            Gui.OptionButton.drawExpandedButton("noflag", "NO FLAG", g.guiWidth - 115, 80, 200);
        }
    }
}

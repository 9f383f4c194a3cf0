/*
 * Draws the online HUD overlay: the remaining time, the local score and a player leaderboard near
 * the bottom right. The data comes from g.online when no multiplayer session exists, otherwise
 * from g.multiplayer. In multiplayer the list is re-sorted every call, alternating every five
 * seconds between kill order and score order. Each player's rank is written into positionInScores
 * before drawing. Otherwise the stored positionInScores values are used as they are.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    public static class OnlineRender
    {
        /// <summary>
        /// Reused for each numeric label so the counters build no new string.
        /// </summary>
        static StringBuilder sb = new StringBuilder(64);


        public static void drawExtraOnlineData()
        {
            Color cl = Color.White;
            int secLeft;
            if (g.multiplayer == null)
            {
                secLeft = g.online.getSecondsLeft();
            }
            else
            {
                secLeft = g.multiplayer.getSecondsLeft();
            }

            if (secLeft < 0)
                secLeft = 0;

            sb.Clear().ConcatFormat("{0}", secLeft);
            g.ingameFont.print(g.guiSpriteBatch, 600, 86, "TIME", PrintFlags.Centered);

            bool draw = true;

            // Under 10 seconds the counter turns red and blinks, showing for the first 250 ms of
            // every 500 ms.
            if (secLeft < 10)
            {
                draw = g.tordeNoTime.totalMilis % 500 < 250;
                cl = Color.Red;
            }

            // The color set here also applies to the score printed below with the same font.
            g.ingameBigFont.setDefaultColor(cl);

            if (draw)
            {
                g.ingameBigFont.print(g.guiSpriteBatch, 600, 110, sb, PrintFlags.Centered | PrintFlags.Uppercase);
            }

            

            sb.Clear().ConcatFormat("{0}", (int)g.partida.onlineScore);
            g.ingameFont.print(g.guiSpriteBatch, 730, 86, "SCORE", PrintFlags.Centered);
            g.ingameBigFont.print(g.guiSpriteBatch, 730, 110 , sb, PrintFlags.Right | PrintFlags.Uppercase);

            if (g.partida.ingameMenu == IngameMenuType.None)
            {
                renderPlayers();
            }

            printDebugInfo();
        }

        public static void printDebugInfo()
        {
        }

        /// <summary>
        /// Reused every call; it is cleared before being refilled.
        /// </summary>
        static List<IOnlinePlayer> onlinePlayerWorkList = new List<IOnlinePlayer>();

        static void renderPlayers()
        {
            int curP = 0;
            int x = 550;
            int w = 240;
            int y = 146;
            int prevPos = -1;
            bool sortByScore = false;

            onlinePlayerWorkList.Clear();

            string str;

            if (g.multiplayer == null)
            {
                foreach (OnlinePlayerData pl in g.online.progressData.playerDataList)
                {
                    onlinePlayerWorkList.Add(pl);
                }
            }
            else
            {
                foreach (MPPlayer pl in g.multiplayer.playerList)
                {
                    onlinePlayerWorkList.Add(pl);
                }

                // In each 10-second cycle, the first 5 seconds rank by kills and the next 5 by
                // score, both in descending order.
                sortByScore = g.tordeNoTime.totalMilis % 10000 < 5000;

                if (sortByScore)
                {
                    onlinePlayerWorkList.Sort((IOnlinePlayer p1, IOnlinePlayer p2) => p2.nKills.CompareTo(p1.nKills));
                }
                else
                {
                    onlinePlayerWorkList.Sort((IOnlinePlayer p1, IOnlinePlayer p2) => p2.score.CompareTo(p1.score));
                }

                for (int i = 0; i < onlinePlayerWorkList.Count; i++)
                {
                    onlinePlayerWorkList[i].positionInScores = i;
                }
            }

            int lineHeight = 24;


            // Because every row adds lineHeight before drawing, the last row sits at guiHeight -
            // 40; e.g. with 3 players and guiHeight 480, the rows fall at 392, 416 and 440.
            y = g.guiHeight - 40 - onlinePlayerWorkList.Count * lineHeight;

            foreach (IOnlinePlayer pl in onlinePlayerWorkList)
            {
                y += lineHeight;
                // A gap in ranks, such as 2 followed by 5, adds 8 pixels to set the
                // non-consecutive entry apart.
                if (pl.positionInScores > prevPos + 1)
                {
                    y += 8;
                }

                Color background = new Color(255, 128, 128, 128);
                // The current player's row is semi-transparent green and every other row is
                // semi-transparent red.
                if (pl.isCurrentPlayer())
                {
                    background = new Color(128, 255, 128, 128);
                }
                Snippets.RectangleDrawer.draw(g.spriteBatch, new Rectangle(x + 4, y, w, 20), background, -1);
                Flag f = Flags.getFlagInfo(pl.country);
                if (f != null)
                {
                    float flagScaleFactor = 0.5f;
                    // The flag keeps half its source width but is stretched to the 20-pixel row
                    // height.
                    Rectangle dst = new Rectangle(x + 4, y, (int)(f.rect.Width * flagScaleFactor),
                                                                                    (20));
                    g.spriteBatch.Draw(Flags.flagTexture,
                                        dst,
                                        f.rect,
                                        Color.White);
                }
                string name = "No name";

                if (pl.name != "")
                {
                    name = pl.name;
                }

                // Names are cut to 10 characters, and names starting with "Player" or "User" are
                // then shown as "No name".
                if (name.Length > 10)
                {
                    name = name.Substring(0, 10);
                }

                if (name.StartsWith("Player") || name.StartsWith("User"))
                {
                    name = "No name";
                }

                str = string.Format("{0} - {1}", pl.positionInScores + 1, name);
                g.ingameFont.setScale(0.7f);
                g.ingameFont.print(g.spriteBatch, x + 10, y + 3, str, Snippets.PrintFlags.Scale);

                if (sortByScore)
                {
                    str = string.Format("{0} K", pl.nKills);
                }
                else
                {
                    // Scores are capped at 9999 for display.
                    int clampedScore = pl.score;
                    if (clampedScore > 9999)
                    {
                        clampedScore = 9999;
                    }
                    str = string.Format("{0}", clampedScore);
                }

                g.ingameFont.setScale(0.7f);
                g.ingameFont.print(g.spriteBatch, x + w - 4, y + 3, str, Snippets.PrintFlags.Right | Snippets.PrintFlags.Scale);

                prevPos = pl.positionInScores;
                curP++;
            }
        }
    }
}

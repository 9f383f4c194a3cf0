/*
 * Plain data holders for online play: one player's score row, the snapshot of the current progress
 * table, and a score record. A row comes either from a KML tree through parseData or from
 * OnlineAndroidHelper.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
    class OnlinePlayerData : IOnlinePlayer
    {
        public int positionInScores { get; set; }
        public string onlineID;
        public int lastTimeWithData; 
        public int score { get; set; }
        public string country { get; set; }
        public string name { get; set; }
        public int nKills { get; set; }

        /// <summary>
        /// Missing keys fall back to defaults: position -1, null id, "NO NAME", empty country,
        /// score 0.
        /// </summary>
        public void parseData(KMLTree tree)
        {
            this.positionInScores = tree.getInt("pos", -1);
            this.onlineID = tree.getString("on", null);
            this.name = tree.getString("nm", "NO NAME");
            this.country = tree.getString("co", "");
            this.score = tree.getInt("sc", 0);
        }

        /// <summary>
        /// True when this row's id equals the local server id.
        /// </summary>
        public bool isCurrentPlayer()
        {
            if (this.onlineID == g.online.server.getMyID()) return true;

            return false; 
        }
    }

    class OnlineProgressData
    {

        /// <summary>
        /// -1 marks the time and position as not yet known.
        /// </summary>
        public void clear()
        {
            playerDataList.Clear();
            time = -1;
            playerPos = -1;
        }

        public int time;
        public int playerPos;
        public List<OnlinePlayerData> playerDataList = new List<OnlinePlayerData>(); 
    }

    class Score
    {
        public int position;
        public string onlineID;
        public string name;
        public string country;
        public int score;
    }


}

/*
 * Keeps the list of trophies and their saved progress, a fraction from 0 to 1 for each trophy,
 * stored in g.progress.trophyProgress at the trophy type's index. Counters for kills, rescues,
 * coins and cash are raised through updateKills and updatePicks, which turn them into fractions
 * for setProgress. setProgress only raises the saved value and sends completions at once, marking
 * other changes dirty so that flushTrophies sends them later through PlatformTrophies. initialize
 * must fill the list first, because lookups on an empty list find nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace TordeNo
{
    [DebuggerDisplay("{trophyType}")]
    class Trophy
    {
        public TrophyType trophyType;
        public string desc;
        public bool isProgressive;
        /// <summary>
        /// Set when saved progress changed without being sent to the games service; cleared by
        /// flushTrophies after it sends.
        /// </summary>
        public bool dirty;
        /// <summary>
        /// Prerequisite trophy: while it is below full progress, this one counts as locked and is
        /// left out of getAvailableTrophyList.
        /// </summary>
        public TrophyType unlockedByTrophyIndex = TrophyType.None;

        public Trophy(TrophyType trophyType, bool isProgressive, string desc = "")
        {
            this.trophyType = trophyType;
            this.desc = desc;
            this.isProgressive = isProgressive;
        }
    }

    static class TrophyManager
    {

        public static void setProgress(TrophyType tt, float percentage, bool forceServerUpdate = false)
        {
            int n = (int)tt;

            try
            {
                // Types outside the saved array are ignored before any lookup.
                if (n < 0 || n >= g.progress.trophyProgress.Length) return;

                Trophy t = getTrophyByType(tt);
                if (t == null)
                {
                    Networking.NetSend.debugLog(0, string.Format("Trophy {0} not found ???", tt.ToString()));
                    return;
                }

                // Capped at 1, so a counter past its goal, such as 600 of 500 troopers, stores
                // exactly 1 and counts as complete.
                if (percentage > 1)
                    percentage = 1;
                // Normally only increases are kept; with forceServerUpdate the value is sent and
                // stored even when it is equal or lower.
                if (g.progress.trophyProgress[n] < percentage || forceServerUpdate)
                {
                    // Partial progress is not sent here: 250 of 500 troopers stores 0.5 and waits
                    // behind the dirty flag for flushTrophies.
                    if (forceServerUpdate || percentage == 1)
                        PlatformTrophies.externalProgressSubmit(tt, percentage, t.isProgressive);
                    g.progress.trophyProgress[n] = percentage;
                    t.dirty = true;
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed after logging, so a failed update leaves progress as
                // it was at that point.
                Networking.NetSend.debugLog(0, "crash raro als trophies");
            }
        }

        static bool isLocked(TrophyType tt)
        {
            var t = getTrophyByType(tt);
            // A type missing from the list counts as locked.
            if (t == null) return true;
            if (t.unlockedByTrophyIndex == TrophyType.None)
                return false;

            int i = (int)t.unlockedByTrophyIndex;


            if (g.progress.trophyProgress[i] < 1)
                return true;


            return false;
        }

        static public float getProgress(TrophyType tt)
        {
            if ((int)tt < 0 || (int)tt >= g.progress.trophyProgress.Length) return 0;
            return g.progress.trophyProgress[(int)tt];
        }

        static List<Trophy> trophies = new List<Trophy>();

        static public List<Trophy> getAvailableTrophyList()
        {
            List<Trophy> retorno = new List<Trophy>();
            for (int i = 0; i < trophies.Count; i++)
            {
                // Same rule as isLocked, but read through getProgress, which returns 0 for an
                // out-of-range prerequisite instead of indexing past the array.
                if (trophies[i].unlockedByTrophyIndex == TrophyType.None || getProgress(trophies[i].unlockedByTrophyIndex) >= 1)
                {
                    retorno.Add(trophies[i]);
                }
            }
            return retorno;
        }

        static public Trophy getTrophyByType(TrophyType tt)
        {
            for (int i = 0; i < trophies.Count; i++)
            {
                // Linear search; the first entry with the type wins.
                if (trophies[i].trophyType == tt) return trophies[i];
            }
            return null;
        }

        static public void initialize()
        {
            // Clearing first lets initialize run again without duplicating entries.
            trophies.Clear();
            trophies.Add(new Trophy(TrophyType.BeatEpisode1, false, "Beat world 1"));
            trophies.Add(new Trophy(TrophyType.BeatEpisode2, false, "Beat world 2"));
            trophies.Add(new Trophy(TrophyType.BeatEpisode3, false, "Beat world 3"));
            trophies.Add(new Trophy(TrophyType.BeatEpisode4, false, "Beat world 4"));
            trophies.Add(new Trophy(TrophyType.BeatEpisode5, false, "Beat world 5"));
            trophies.Add(new Trophy(TrophyType.BeatEpisode6, false, "Beat world 6"));
            trophies.Add(new Trophy(TrophyType.BeatTutorial, false, "Beat Tutorial"));
            trophies.Add(new Trophy(TrophyType.Kill100Mummies, true));
            trophies.Add(new Trophy(TrophyType.Kill500Troopers, true));
            trophies.Add(new Trophy(TrophyType.Kill1000Zombies, true));
            trophies.Add(new Trophy(TrophyType.Rescue100Hostages, true));
            trophies.Add(new Trophy(TrophyType.Pick5000Coins, true));
            trophies.Add(new Trophy(TrophyType.Get128Stars, true));
            trophies.Add(new Trophy(TrophyType.Convert50Cash, true));
        }

        static public void updateKills(TrophyType type, int delta, bool forceServerUpdate = false)
        {
            switch (type)
            {
                case TrophyType.Kill100Mummies:
                    g.progress.mummiesKilled+=delta;
                    // Each counter is divided by the goal in the trophy name, e.g. 37 mummies
                    // gives 0.37.
                    setProgress(type, g.progress.mummiesKilled / 100f, forceServerUpdate);
                    return;
                case TrophyType.Kill500Troopers:
                    g.progress.troopersKilled+=delta;
                    setProgress(TrophyType.Kill500Troopers, g.progress.troopersKilled / 500f, forceServerUpdate);
                    return;
                case TrophyType.Kill1000Zombies:
                    g.progress.zombiesKilled+=delta;
                    setProgress(TrophyType.Kill1000Zombies, g.progress.zombiesKilled / 1000f, forceServerUpdate);
                    return;
                case TrophyType.Rescue100Hostages:
                    g.progress.hostagesRescued+=delta;
                    setProgress(TrophyType.Rescue100Hostages, g.progress.hostagesRescued / 100f, forceServerUpdate);
                    return;
            }
        }

        static public void updatePicks(TrophyType tt, int delta, bool forceServerUpdate = false)
        {
            switch (tt)
            {
                case TrophyType.Pick5000Coins:
                    g.progress.pickedCoins+=delta;
                    setProgress(tt,g.progress.pickedCoins / 5000f, forceServerUpdate);
                    return;
                case TrophyType.Convert50Cash:
                    g.progress.cashConverted+=delta;
                    // The cash goal is 5, so 5 converted units already give full progress.
                    setProgress(tt, g.progress.cashConverted / 5f, forceServerUpdate);
                    return;
            }
        }

        static public void flushTrophies()
        {
            for (int i = 0; i < trophies.Count; i++)
            {
                TrophyType t = trophies[i].trophyType;
                int n = (int)t;
                if (trophies[i].dirty)
                {
                    // Sends the saved value, not the one from when the trophy was marked dirty, so
                    // several changes collapse into one submission.
                    float p = g.progress.trophyProgress[n];
                    PlatformTrophies.externalProgressSubmit(t, p, trophies[i].isProgressive);
                    trophies[i].dirty = false;
                }
            }
        }

        //esto fixea los viejos usuarios que no tenian los progress guardados en cuenta antes pero ya lo tenian completado en el perfil
        static public void fixTrophies()
        {

            // Episode 0 being complete sets both BeatTutorial and BeatEpisode1.
            if (isEpisodeComplete(0))
                setProgress(TrophyType.BeatTutorial,1);

            if (isEpisodeComplete(0))
                setProgress(TrophyType.BeatEpisode1,1);
            if (isEpisodeComplete(1))
                setProgress(TrophyType.BeatEpisode2, 1);
            if (isEpisodeComplete(2))
                setProgress(TrophyType.BeatEpisode3, 1);
            if (isEpisodeComplete(3))
                setProgress(TrophyType.BeatEpisode4, 1);
            if (isEpisodeComplete(4))
                setProgress(TrophyType.BeatEpisode5, 1);
            if (isEpisodeComplete(5))
                setProgress(TrophyType.BeatEpisode6, 1);

            // Every trophy is then sent again with its saved progress, whether or not it changed.
            for (int i = 0; i < trophies.Count; i++)
            {
                TrophyType t = trophies[i].trophyType;
                int n = (int)t;
                float p = g.progress.trophyProgress[n];
                PlatformTrophies.externalProgressSubmit(t, p, trophies[i].isProgressive);
            }
        }

        static bool isEpisodeComplete(int nEpisode)
        {
            // Looks at cities 0 to 4 in order: the first one with stars[5] above 0 makes the
            // episode complete, and a missing city before that makes it incomplete.
            for (int i = 0; i < 5; i++)
            {
                CityProgress cp = g.progress.getCityProgress(i, nEpisode);
                if (cp == null) return false;
                if (cp.stars[5] > 0) return true;
            }
            return false;

        }
    }



}

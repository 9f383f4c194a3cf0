/*
 * Collects timed event entries in a KMLWriter and sends each batch to "bd.php" through NetThread.
 * A batch is sent once it passes 2048 bytes, or whenever flush is called. Every batch carries an
 * order number taken from g.cfg.bdOrder. Only the first batch also carries the start ticks.
 */
using System;
using Snippets;
using TordeNo.Networking;


namespace TordeNo
{
    internal class PlayerLog
    {
        private KMLWriter kml;
        private const int MaxSendLength = 2048;
        private long startingTicks;

        public PlayerLog()
        {
            // Ticks are 100 ns units, so dividing the difference by 10000 in addToLog gives
            // milliseconds. For example, 25,000,000 ticks gives 2500 ms.
            startingTicks = DateTime.Now.Ticks;
            newKml(true);

            addToLog("gid", 0);
            addToLog("pl", PlatformInfo.getPlatform().ToString());
            addToLog("osVer", PlatformInfo.getOSVersion());
            addToLog("ver", Tools.getGameExtendedVersion());
            addToLog("bg", g.cfg.bgMode.ToString());
            
            addToLog("ses", g.cfg.sessions);
            addToLog("dmd", g.cfg.pickedIngameDiamonds);
            addToLog("pud", g.cfg.purchasedConsumableDiamonds + g.cfg.purchasedDurableDiamonds);
        }

        private void newKml(bool addStartingTicks = false)
        {
            kml = new KMLWriter();
            if (addStartingTicks)
                kml.writeProperty("st", startingTicks);

            // The order number is incremented for every new batch, so the receiver can reorder
            // batches that arrive out of order.
            kml.writeProperty("od", g.cfg.bdOrder++); //socket could be unreliable, order matters
        }

        public void addToLog(string a, int v)
        {
            addToLog(a, v.ToString());
        }

        public void addToLog(string a, string b=null, string c=null)
        {
            kml.incTabLevel("e");
            kml.writeProperty("t", (DateTime.Now.Ticks - startingTicks) / 10000L); //miliseconds count
            kml.writeProperty("a", a);
            if (!String.IsNullOrWhiteSpace(b))
                kml.writeProperty("b", b);
            if (!String.IsNullOrWhiteSpace(c))
                kml.writeProperty("b", c);
            kml.decTabLevel();
            checkAndFlushLog();
        }

        private void checkAndFlushLog()
        {
            // The size is checked only after an entry is written, so a sent batch can exceed 2048
            // bytes by up to one entry.
            if (kml.getMemoryStream().Length > MaxSendLength)
                flush();
        }

        /// <summary>
        /// Sends the log to the server. The current log is sent through the socket, and a new log is created.
        /// </summary>
        public void flush()
        {
            // The current writer is kept before newKml replaces it. New entries go to the fresh
            // batch while this one is queued.
            var kmlToSend = kml;
            newKml();
            NetThread.addMessageToRequestQueue("bd.php", "BD", kmlToSend, NetFlags.IsImportant);
        }
    }
}

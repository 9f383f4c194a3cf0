/*
 * Collects timestamped event entries into a KMLWriter buffer and hands each full buffer to the
 * send function supplied by the caller. The constructor opens the first block, which carries the
 * start ticks, and then logs a header of platform, OS, version and session entries. Each addToLog
 * call marks the block as used in g.cfg and writes an "e" element. It then flushes once the buffer
 * passes 2048 bytes. The block order number is kept in g.cfg.bdOrder and only advances when the
 * previous block received entries.
 */
namespace TordeNo
{
    class BDLog
    {
        public delegate void SendToServerFunc(Snippets.KMLWriter kml);

        Snippets.KMLWriter kml;
        /// <summary>
        /// The size is compared in bytes of the writer's memory stream. The check runs after each
        /// entry is written, so a sent block can exceed this limit by one entry.
        /// </summary>
        const int MaxSendLength = 2048;
        long startingTicks;
        SendToServerFunc _sendToServerFunc;

        int lastOpenOD;

        public BDLog(SendToServerFunc _sendFunc)
        {
            startingTicks = System.DateTime.Now.Ticks;
            _sendToServerFunc = _sendFunc;

            newKml(true);
            addToLog("gid", 19);
            addToLog("pl", Snippets.PlatformInfo.getPlatform().ToString());
            addToLog("osVer", Snippets.PlatformInfo.getOSVersion());
            addToLog("ver", Snippets.Tools.getGameExtendedVersion());
            addToLog("ses", g.cfg.sessions);
        }

        void newKml(bool addStartingTicks=false)
        {
            kml = new Snippets.KMLWriter();
            if (addStartingTicks) kml.writeProperty("st", startingTicks);
            // An empty block gives its order number to the next block, so numbers are not skipped
            // when nothing was logged.
            if (g.cfg.bdBlockUsed) g.cfg.bdOrder++;
            g.cfg.bdBlockUsed = false;
            kml.writeProperty("od", g.cfg.bdOrder);
            lastOpenOD = g.cfg.bdOrder;
        }

        public void addToLog(string a, int v) { addToLog(a, v.ToString()); }
        public void addToLog(string a, string b = null, string c = null)
        {            
            g.cfg.bdBlockUsed = true;
            kml.incTabLevel("e");
            // Ticks are 100 ns units, so dividing by 10,000 gives milliseconds since construction.
            // For example, 25,000,000 ticks becomes 2500.
            kml.writeProperty("t", (System.DateTime.Now.Ticks - startingTicks) / (10 * 1000));
            kml.writeProperty("a", a);
            if (!string.IsNullOrWhiteSpace(b)) kml.writeProperty("b", b);
            if (!string.IsNullOrWhiteSpace(c)) kml.writeProperty("c", c);
            kml.decTabLevel();

            // The size check follows every entry, so flushing happens as a side effect of normal
            // logging.
            checkAndFlushLog();
        }

        void checkAndFlushLog()
        {
            if (kml.getMemoryStream().Length > MaxSendLength)
                flush();
        }

        public void flush()
        {
            // No entry has been added since the last block opened, so there is nothing to send.
            if (g.cfg.bdBlockUsed == false) return;

            var oldKml = kml;
            // The new writer opens before the send while bdBlockUsed is still true, so the new
            // block gets the next order number. The old writer is passed on whole.
            newKml(false);
            _sendToServerFunc(oldKml);
        }
    }
}

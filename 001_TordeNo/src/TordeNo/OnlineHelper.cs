/*
 * Runs the online match each frame. It advances the online game clock and sends the own progress
 * packet at the configured period. It then handles at most one queued server message, plays the
 * countdown beep and closes the game when time runs out. Outgoing messages are KML property
 * streams, and every one sent through sendMessageToServer is also fed to OnlineAndroidHelper so
 * that the local score table includes the local player. The class also builds the login,
 * extra-data and records-request messages, and derives the current game number from server time.
 */
using System.IO;
using Snippets;
using System;

namespace TordeNo
{
    static class OnlineHelper
    {
        /// <summary>
        /// Time of the last progress send, in getCurrentTime units; reset by initGame.
        /// </summary>
        static int lastTimeDataSent;
        /// <summary>
        /// Seconds left at the previous playAudioCue call, so the beep plays once per change.
        /// </summary>
        static int lastTimeLeft; 


        public static void initGame()
        {
            lastTimeDataSent = 0;
        }

        static void sendMessageToServer(byte[] msg)
        {
            g.online.server.sendUnrealiableMessageToRoomToOthers(msg);
            OnlineAndroidHelper.addOwnDataToPlayerData(msg); 
        }

        static OnlineMessage getMessageFromServer()
        {
            return g.online.server.getQueuedMessage();
        }

        /// <summary>
        /// Event handler: sends the login message as soon as the connection is made.
        /// </summary>
        public static void OnOnlineServerConnected(object sender, EventArgs args)
        {
            sendMessageToServer(getLoginMessage());
        }



        public static void ingameUpdate()
        {

            g.online.androidOnlineGameTime += g.tordeNoTime.secondsThisFrame; 

            int currentTime = g.online.getCurrentTime();
            // Sends at most once per ingameUpdatePeriod: with a period of 1 and a send at 3, the
            // next send is at 4 or later.
            if (currentTime >= lastTimeDataSent + g.online.ingameUpdatePeriod)
            {
                lastTimeDataSent = currentTime;
                sendMessageToServer(getGameProgressMessage());
            }

            // Only one message is taken per frame; the rest wait in the queue.
            updateServerMessages();
            playAudioCue(g.online.getSecondsLeft());

            checkOnlineGameEnd(); 

        }

        public static void updateServerMessages()
        {
            OnlineMessage currentMsg = getMessageFromServer();
            if (currentMsg != null)
            {
                processOnlineMessage(currentMsg);
            }
        }

        /// <summary>
        /// Below 0 seconds, a final packet is sent once, guarded by gameFinished, and the end menu
        /// opens. Below -3, the online menu restarts on each call, e.g. at -4.
        /// </summary>
        static void checkOnlineGameEnd()
        {
            int secondsLeft = g.online.getSecondsLeft();
            if (secondsLeft < 0 && g.online.gameFinished==false)
            {
                // final data packet
                sendMessageToServer(getGameProgressMessage());
                g.online.gameFinished = true;
                g.partida.ingameMenu = IngameMenuType.OnlineEndGame;
            }

            if (secondsLeft < -3)
            {
                g.mainFSM.restartOnlineMenu();
            }
        }

        /// <summary>
        /// Beeps when the remaining time is between 0 and 9 and differs from the last call, e.g.
        /// 10, 9, 9, 8 beeps at 9 and at 8.
        /// </summary>
        public static void playAudioCue(int timeLeft )
        {
            if (timeLeft < 10 && timeLeft != lastTimeLeft && timeLeft>=0)
            {
                Sound.playSfx(Sound.hearth);
                
            }
            lastTimeLeft = timeLeft; 
        }

        /// <summary>
        /// Only "ingame" messages are handled, and the whole message is passed on to be parsed
        /// again there; other actions are ignored.
        /// </summary>
        static void processOnlineMessage(OnlineMessage msg)
		{

            KMLTree tree = KMLTree.createKMLTree(msg.message); 
            if(tree == null) return;

            string action = tree.getString("a", "");

            if (action == "ingame")
            {
               OnlineAndroidHelper.processAndroidDataHandshake(msg); 
            }
		}

        /// <summary>
        /// Replaces the progress snapshot from the tree, with one row per "pl" child, and answers a
        /// "req" flag with the extra-data message.
        /// </summary>
        static void processOnlineMessageProgress(KMLTree tree)
        {
            g.online.progressData.playerDataList.Clear();
            g.online.progressData.playerPos = tree.getInt("pos", -1);
            g.online.progressData.time =  tree.getInt("time", -1);

            foreach (KMLTree pTree in tree.findAll("pl"))
            {
                OnlinePlayerData lec = new OnlinePlayerData();
                lec.parseData(pTree);
                g.online.progressData.playerDataList.Add(lec);
            }

            if (tree.getBool("req", false)) // bang! someone required extra data
            {
                sendMessageToServer(getInplayExtraData());
            }
        }

        public static byte []getLoginMessage()
        {
            MemoryStream memStr = new MemoryStream();
            KMLWriter writer = new KMLWriter(memStr);
            writer.writeProperty("a", "login");
            writer.writeProperty("v", 0);
            writer.writeProperty("vv", Tools.getGameVersionString(true)); 
            writer.writeProperty("o", g.cfg.onlineID);
            writer.writeProperty("n", g.cfg.playerName);
            writer.writeProperty("c", g.cfg.selectedCountry);
            writer.writeProperty("cb", g.cfg.cashBought); 
         
            return memStr.ToArray(); 
        }


        public static byte[] getInplayExtraData()
        {
            MemoryStream memStr = new MemoryStream();
            KMLWriter writer = new KMLWriter(memStr);
            writer.writeProperty("a", "extraData");
            writer.writeProperty("id", g.online.gameID);
            writer.writeProperty("ck", g.level.checksum);
            writer.writeProperty("cb", g.cfg.cashBought);
            writer.writeProperty("na", g.cfg.playerName);
            writer.writeProperty("co", g.cfg.selectedCountry);
            writer.writeProperty("dl", g.partida.dificultat);
            return memStr.ToArray();
        }


        /// <summary>
        /// Packs 16 bytes (int time, score truncated to int, float X and float Y) and wraps them in
        /// the "bd" property. unpackData rejects any other length.
        /// </summary>
        public static byte[] getGameProgressMessage()
        {
            MemoryStream memStr = new MemoryStream();
            BinaryWriter binWriter = new BinaryWriter(memStr);
            binWriter.Write(g.online.getCurrentTime());
            binWriter.Write((int)(g.partida.onlineScore));
            binWriter.Write(g.player.position.X);
            binWriter.Write(g.player.position.Y);

            MemoryStream memStr2 = new MemoryStream();
            KMLWriter writer = new KMLWriter(memStr2);
            writer.writeProperty("a", "ingame");
            writer.writeBinaryProperty("bd", memStr.ToArray());

            return memStr2.ToArray();
        }

        public static byte[] getAskLatestRecordsMessage()
        {
            MemoryStream memStr2 = new MemoryStream();
            KMLWriter writer = new KMLWriter(memStr2);
            writer.writeProperty("a", "gRec");
            writer.writeProperty("id", OnlineHelper.getNumPartida());
            return memStr2.ToArray(); 

        }

        /// <summary>
        /// Counts whole game periods since a fixed reference date, after adding 20 seconds. With
        /// gamePeriod 300, a time 285 s past the reference becomes 305 and already gives game 1.
        /// </summary>
        public static int getNumPartida()
        {
            DateTime serverTime = ServerTime.getServerTime();
            DateTime window = new DateTime(2014, 1, 1);
            TimeSpan span = serverTime - window;

            return (int)((span.TotalSeconds + 20) / g.online.gamePeriod); // a few seconds to avoid problems for slow receiving applications

        }

    }
}

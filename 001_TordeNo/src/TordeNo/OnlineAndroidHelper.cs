/*
 * Keeps a time-ordered list of progress samples (time, score, position) per online player and
 * turns them into a ranked score table. Own outgoing packets arrive through addOwnDataToPlayerData
 * and other players' packets through processAndroidDataHandshake. Both decode the 16-byte "bd"
 * payload and append the sample in time order. getPlayerListToPrint then takes each player's score
 * at a given time and sorts the players by it. The static playerList is shared by all of these and
 * is emptied by init or replaced by setPlayerList.
 */
using System.Collections.Generic;
using System.IO;
using Snippets;
using System;

namespace TordeNo
{
    /// <summary>
    /// One decoded progress sample; onlineID comes from the message sender, not from the payload.
    /// </summary>
    class ReceivedData
    {
        public string onlineID;
        public int currentTime;
        public int score;
        public float posX;
        public float posY;
    }


    /// <summary>
    /// Players created by this helper get only onlineID and samples, so name stays empty unless
    /// they come from setPlayerList.
    /// </summary>
    class GamePlayer
    {
        public string name="";
        public string onlineID;
        public int gameVersion;
        public int currentGameID;
        public int currentLevelChecksum;
        public int cashBought; 
        public int skillLevel = 2;
        public bool sentLogin;
        public List<ReceivedData> receivedDataList = new List<ReceivedData>(); 
    }

    static class OnlineAndroidHelper
    {

        static List<GamePlayer> playerList = new List<GamePlayer>(); 

        public static void init()
        {
            playerList.Clear(); 
        }

        /// <summary>
        /// Copies the references, so later changes to the passed list do not affect this one, but
        /// the GamePlayer objects are shared.
        /// </summary>
        public static void setPlayerList(List<GamePlayer> newPlayerList)
        {
            playerList.Clear(); 
            playerList.AddRange(newPlayerList);
        }

        /// <summary>
        /// Decodes the same bytes sent to others so that the local player also appears in the
        /// table. The player entry is created even if the payload is rejected.
        /// </summary>
        public static void addOwnDataToPlayerData(byte[] msg )
        {
            string myId = g.online.server.getMyID(); 
            GamePlayer player=getPlayerById(myId);
            if (player == null)
            {
                player = new GamePlayer();
                player.onlineID = myId;
                playerList.Add(player);
            }

            ReceivedData data=unpackData(new MemoryStream(msg), myId); 
            if (data != null)
            {
                player.receivedDataList.Add(data); 
                sortReceivedDataList(player); 
            }

        }

        public static void processAndroidDataHandshake(OnlineMessage msg)
        {

            ReceivedData data = unpackData(msg.message, msg.sender);
            if (data == null) return;
           
            GamePlayer player = getPlayerById(data.onlineID); 
            if (player == null)
            {
                player = new GamePlayer();
                player.onlineID = data.onlineID;
                playerList.Add(player);
            }

            player.receivedDataList.Add(data);
            sortReceivedDataList(player);
        }

        /// <summary>
        /// Sorted ascending by currentTime after every add; getScoreForPlayer depends on this
        /// order.
        /// </summary>
        static void sortReceivedDataList(GamePlayer player)
        {
            player.receivedDataList.Sort(
                delegate(ReceivedData p1, ReceivedData p2) { return p1.currentTime.CompareTo(p2.currentTime); }
                ); 
        }

        /// <summary>
        /// Linear search returning the first match by string equality, or null.
        /// </summary>
        static GamePlayer getPlayerById(string id)
        {
            for (int t = 0; t < playerList.Count; t++)
            {
                if (playerList[t].onlineID == id)
                {
                    return playerList[t]; 
                }
            }

            return null; 
        }


        /// <summary>
        /// The payload must be exactly 16 bytes: int time, int score, float X and float Y, in the
        /// order getGameProgressMessage writes them. Any other length yields null and no sample.
        /// </summary>
        static ReceivedData unpackData(MemoryStream ms, string sender)
        {

            KMLTree tree = KMLTree.createKMLTree(ms); 
            byte [] data=tree.getBytes("bd");
            if (data.Length != 16) return null;
            BinaryReader reader = new BinaryReader(new MemoryStream(data)); 
     
            ReceivedData recData=new ReceivedData();
            recData.onlineID = sender;
            recData.currentTime = reader.ReadInt32();
            recData.score = reader.ReadInt32();
            recData.posX = reader.ReadSingle();
            recData.posY = reader.ReadSingle();

            return recData; 
        }

        /// <summary>
        /// Reused on every call, so the returned list is the same object and is refilled next time.
        /// </summary>
        static List<OnlinePlayerData>workOnlineList = new List<OnlinePlayerData>(); 

        public static List<OnlinePlayerData> getPlayerListToPrint(float time)
        {
            workOnlineList.Clear();
            for (int t = 0; t < playerList.Count; t ++)
            {
                OnlinePlayerData testOld = new OnlinePlayerData();

                testOld.name = playerList[t].name;
                testOld.onlineID = playerList[t].onlineID;
                testOld.country = "";
                testOld.score = getScoreForPlayer(playerList[t],time, out testOld.lastTimeWithData );

                workOnlineList.Add(testOld); 
            }

            // sort by score
            workOnlineList.Sort(
                delegate(OnlinePlayerData p1, OnlinePlayerData p2) { return p2.score.CompareTo(p1.score); }
                );

            for (int t = 0; t < workOnlineList.Count; t++)
            {
                workOnlineList[t].positionInScores = t;    
            }

            return workOnlineList; 
        }

        /// <summary>
        /// Step lookup over the sorted samples. With samples (t=10, score 5) and (t=20, score 8),
        /// time 15 gives 5 with timestamp 10, time 25 gives 8, and time 5 gives the earliest score
        /// 5. No samples give 0 and timestamp -1.
        /// </summary>
        static int getScoreForPlayer(GamePlayer player , float time, out int timestampOfData)
        {
            if (player.receivedDataList.Count == 0)
            {
                timestampOfData = -1;
                return 0; 
            }

            if (player.receivedDataList.Count==1)
            {
                timestampOfData = player.receivedDataList[0].currentTime; 
                return player.receivedDataList[0].score;
            }

            for (int t = 0; t < (player.receivedDataList.Count - 1); t++)
            {
                  
                ReceivedData data0 = player.receivedDataList[t];
                ReceivedData data1 = player.receivedDataList[t + 1]; 
            
                // Times before the first sample fall back to the first sample.
                if (time < data0.currentTime)
                {
                    timestampOfData = data0.currentTime; 
                    return data0.score;
                }
                else if ((time >= data0.currentTime) && (time < data1.currentTime))
                {
                    timestampOfData = data0.currentTime; 
                    return data0.score;
                }
                

            }

            // At or after the last sample's time, the last sample is used.
            int index = player.receivedDataList.Count - 1;
            timestampOfData = player.receivedDataList[index].currentTime; 
            return player.receivedDataList[index].score; 
        
        }

    }
}

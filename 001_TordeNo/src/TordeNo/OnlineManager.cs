using System;
using System.Collections.Generic;
using Snippets;
using TordeNo.Menu;
using cpp = Snippets.cpp;

namespace TordeNo
{
    abstract class OnlineManager
    {
        public abstract void initialize();

        public abstract void initGame();

        public abstract void stopGame();

        public abstract void sendReliableMessage(KMLWriter kml);

        public abstract void sendUnreliableMessage(KMLWriter kml);

        public abstract OnlineMessage getMessage();

        public abstract int getNumConnectedPlayers();

        public OnlinePlayer getPlayerById(string id)
        {
            for(int i=0; i<g.online.player.Length; i++)
            {
                if (g.online.player[i].used && g.online.player[i].id == id)
                    return g.online.player[i];
            }
            return null;
        }

        public OnlinePlayer getEmptySlot()
        {
            for (int i = 0; i < g.online.player.Length; i++)
            {
                if (!g.online.player[i].used)
                    return g.online.player[i];
            }
            return null;
        }

        public float getTimeLeft()
        {
            float f = (g.online.totalGameTime*1000-g.partida.timePerGame) / 1000.0f;
            if (f < 0)
                return 0;
            return f;
        }

        float SecondsBetweenDataSent = 1.0f;

        List<int> bannedStartingLevels;
        protected float timeToMenu;

        protected int getRandomLevel()
        {
            int aux;
            do
            {
                aux = cpp.randBetween(0, 200);
            } while (aux == 0);    
            return aux;
        }


        protected bool isLevelRepeated(int[] levels, int max, int value)
        {
            for (int i = 0; i < max; i++)
            {            
                if (levels[i] == value)
                    return true;
            }
            return false;
        }

        
        protected int[] getRandomLevels(int nLevels)
        {
            int[] levelList = new int[nLevels];
            
            for (int i = 0; i < nLevels; i++)
            {
                levelList[i] = getRandomLevel();

                if (i < 2)
                {
                    //do not allow difficult levels as the first 2
                    if (levelList[i] >= 150)
                    {
                        i--;
                        continue;
                    }
                    if (bannedStartingLevels.Contains(levelList[i]))
                    {
                        i--;
                        continue;
                    }
                }

                if (isLevelRepeated(levelList, i, levelList[i]))
                    i--;
            }
            return levelList;
        }

        public KMLWriter decideGame()
        {
            int[] levelList = getRandomLevels(10);

            g.online.levelList = levelList;
            g.online.currentLevelIndex = 0;
            g.online.totalGameTime = 120;
            KMLWriter msg = new KMLWriter();
            msg.writeProperty("a", "start");
            msg.writeBinaryProperty("lv", levelList);
            msg.writeProperty("gt", g.online.totalGameTime);
            return msg;
        }
        
        DateTime lastSent;
        private void sendStatusToRoom()
        {
#if BRICK_BREAKER
            OnlineLevelMap olm = g.online.me.levelMap;
            olm.buildBitfield(g.partida.level, g.brickContainer);
            

#endif
            KMLWriter msg = new KMLWriter();
            msg.writeProperty("a", "id");
            msg.writeProperty("lv", g.partida.level);
            msg.writeProperty("tm", getTimeLeft());
            msg.writeProperty("sc", g.partida.score);
#if BRICK_BREAKER
            msg.writeBinaryProperty("st", olm.bitfield);
#endif
            if (g.online.wifiGame)
                msg.writeProperty("id", g.anonymousUserId);

            sendUnreliableMessage(msg);
        }

        private void processIngameMessage(OnlineMessage msg)
        {
            KMLTree kt = KMLTree.createKMLTree(msg.message);
            if (kt.getString("a", null) == "id")
            {
#if BRICK_BREAKER
                byte[] bitWiseLevel = kt.getBytes("st");
#endif
                int playerLevel = kt.getInt("lv", -1);
#if BRICK_BREAKER
                if (bitWiseLevel == null)
                    return;
#endif
                if (g.online.levelList == null || Array.IndexOf(g.online.levelList, playerLevel) < 0)
                    return;
                OnlinePlayer oPlayer = getPlayerById(msg.sender);
                if (oPlayer == null)
                    return;

#if BRICK_BREAKER
                oPlayer.levelMap.setBitfield(playerLevel, bitWiseLevel);
#endif
                oPlayer.score = kt.getInt("sc", -1);
                oPlayer.timeLeft = kt.getFloat("tm", 0);
            }
        }

        public bool updateForStart()
        {
            OnlineMessage msg = getMessage();
            if (msg == null)
                return false;
            KMLTree kt = KMLTree.createKMLTree(msg.message);
            if (kt.getString("a", null) != "start")
                return false;
            g.online.levelList = kt.getBytesAsIntArray("lv", null);
            g.online.currentLevelIndex = 0;
            g.online.totalGameTime = kt.getInt("gt", -1);
            return true;
        }

        public void decideMaster()
        {
            for (int i = 0; i < g.online.player.Length; i++)
                g.online.player[i].isMaster = false;

            List<OnlinePlayer> op = new List<OnlinePlayer>();
            for (int i = 0; i < g.online.player.Length; i++)
                if (g.online.player[i].used)
                    op.Add(g.online.player[i]);
            op.Sort((p1, p2) => p1.id.CompareTo(p2.id));
            op[0].isMaster = true;
        }

        public void updateIngame()
        {
            g.online.me.score = g.partida.score;
            g.online.me.timeLeft = getTimeLeft();

            
            while (true)
            {
                OnlineMessage msg = getMessage();
                if (msg == null)
                    break;
                processIngameMessage(msg);
            }
            TimeSpan ts = DateTime.Now.Subtract(lastSent);
            if (ts.TotalSeconds >= SecondsBetweenDataSent)
            {
                sendStatusToRoom();
                lastSent = DateTime.Now;
            }

            if (getTimeLeft() <= 0 && g.status != FSMStatus.FSM_MENU)
            {
                g.online.gameEnding = true;
                timeToMenu += g.tordeNoTime.secondsThisFrame;
                if (timeToMenu > 3f)
                {
                    g.online.onlineManager.stopGame();
                    g.mainFSM.initMainMenu(false);                    
                    g.menuManager.addMenu(new MenuOnlineGameEnd(), true);
                }
            }
        }

        protected OnlineManager()
        {
            bannedStartingLevels = new List<int>() { 10, 14, 16, 25, 35, 44, 46, 47, 49, 50,
                53, 61, 68, 71, 73, 75, 76, 77, 80, 83, 84, 93, 94, 95, 96, 101, 102, 103,
                111, 112, 117, 118, 125, 126, 129, 130, 131, 134, 135, 136, 145, 146, 147, 148, 149 };
        }

    }
}

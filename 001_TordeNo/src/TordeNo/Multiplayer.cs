/*
 * Runs the in-match side of a local room game. MPPlayer holds each participant's replicated state,
 * and Multiplayer owns the room, the player list and the binary message format. Each ingame frame
 * the code advances the match clock, pumps the room, updates and broadcasts our own status, and
 * reads and dispatches every queued message. It then checks for the end of the match. Every
 * message starts with a MultiplayerMessage int. Each sender and its reader write and read fields
 * in the same order through one shared writer (bw) and one shared reader (br).
 */
using Snippets;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System.Diagnostics;

namespace TordeNo
{
    [DebuggerDisplay("{DebugInfo}")]
    public class MPPlayer : IngameLiveThing, IReceiveDamage, IOnlinePlayer
    {
        /// <summary>
        /// A participant in the room. Remote entries get their position, direction, hp, score and
        /// kills from status messages. The local player's entry is found by matching id to
        /// g.cfg.onlineID.
        /// </summary>
        public int positionInScores { get; set; }
        public int score { get; set; }
        public string country { get; set; }
        public bool used;
        public string name { get; set; }
        public bool disconnected;
        public bool isMaster;
        public int id;
        public string platform;
        public int lastComms;
        public int timeLeft;
        public bool isFiring;
        public int nKills { get; set; }
        public DorrarenAnimationPlayer anim;
        public float modelScale = 0.4f;
        public Vector3 currentLight;

        public bool isMe()
        {
            return g.cfg.onlineID == id;
        }

        public string DebugInfo
        {
            get
            {
                string s = "";

                if (!used)
                    return "Unused";

                if (isMe())
                    s += "Me ";

                if (isMaster)
                    s += "Master ";

                s += string.Format("score {0} timeLeft {1} id {2} name {3}", score, timeLeft, id, name);

                return s;
            }
        }

        /// <summary>
        /// Converts milliseconds since the last status message to seconds. Example: lastComms 1000
        /// and a clock at 2500 give 1.5.
        /// </summary>
        public float getTimeSinceLastComms()
        {
            return (g.tordeNoTime.totalMilis - lastComms) / 1000f;
        }

        /// <summary>
        /// A player who is already dead takes nothing. Otherwise damage is halved and armour is
        /// zeroed before the generic damage runs. The halved amount is sent to that player's peer;
        /// for example, a 40 hit sends 20.
        /// </summary>
        public float receiveDamage(Vector2 hitPos, IngameLiveThing attacker, float damage)
        {
            if (hp <= 0)
            {
                return 0;
            }

            damage *= (1f / 2); // half damage
            armor = 0;
            float receivedDamage = genericReceiveDamage(damage);

            g.multiplayer.sendDamage(this, damage);

            return receivedDamage;
        }

        public bool isCurrentPlayer()
        {
            if (id == g.cfg.onlineID)
            {
                return true;
            }

            return false;
        }
    }

    public class Multiplayer
    {
        /// <summary>
        /// Created and joined by initialize(). Every other method that uses the room needs it to
        /// have run first.
        /// </summary>
        public MulticastRoom room;
        public List<MPPlayer> playerList = new List<MPPlayer>();
        MyBinaryWriter workBW = new MyBinaryWriter(1012);
        MyBinaryReader workBR = new MyBinaryReader();
        public const int RoomPort = 8053;
        const int ConfirmMessageReceived = 201650504;

        public const int MultiplayerVersion = 0;

        public int level;
        public float gameTime;

        /// <summary>
        /// Joins the room on RoomPort, identified by our online id.
        /// </summary>
        public void initialize()
        {
            room = new MultiplayerRoom_Generic(RoomPort, g.cfg.onlineID);
            room.joinRoom();
        }

        /// <summary>
        /// Truncates elapsed time before subtracting. Example: total 180 and gameTime 182.7 give
        /// −2, and the value goes negative once the match is over.
        /// </summary>
        public int getSecondsLeft()
        {
            return g.online.totalGameTime - (int)gameTime;
        }

        /// <summary>
        /// Resets kills and score for everyone. Animation players are created only for other
        /// players, and processIngameStatus needs them. If no player model is loaded, trooper1 is
        /// used instead.
        /// </summary>
        public void initializeOtherPlayers()
        {
            foreach (var p in playerList)
            {
                p.nKills = 0;
                p.score = 0;

                if (!p.isMe())
                {
                    p.anim = new DorrarenAnimationPlayer(g.model.player ?? g.model.trooper1);
                    p.anim.setAnimation(Anim.Walk, false);
                }
            }
        }

        public void close()
        {
            room.closeRoom();
        }
        
        /// <summary>
        /// A player counts as active only if a message arrived less than 1.5 s ago, so exactly 1.5
        /// s does not count.
        /// </summary>
        public int getActivePlayerCount()
        {
            int cnt = 0;

            for(int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i].getTimeSinceLastComms() < 1.5f)
                {
                    cnt++;
                }
            }

            return cnt;
        }

        public byte[] getRoomMessage()
        {
            return room.readMessageFromRoom();
        }

        public void sendUnreliableMessage(KMLWriter kml)
        {
            room.sendUnreliableMessage(kml);
        }

        public void sendUnreliableMessage(MyBinaryWriter bw)
        {
            room.sendUnreliableMessage(bw);
        }

        public void sendReliableMessage(KMLWriter kml, int target)
        {
            room.sendReliableMessage(kml, target);
        }

        public void sendReliableMessage(MyBinaryWriter bw, int target)
        {
            room.sendReliableMessage(bw, target);
        }
        
        /// <summary>
        /// Builds the start message: type "start", level "lv" and game time "gt" (180 s).
        /// Candidates are drawn with randBetween(0, 36) and split into level/6 and level%6 (14 → 2,
        /// 2). The draw repeats until mapShips accepts the pair.
        /// </summary>
        public KMLWriter decideGame()
        {
            g.online.totalGameTime = 3 * 60;
            KMLWriter kml = new KMLWriter();

            kml.writeProperty("a", "start");
            int level;
            do
                level = cpp.randBetween(0, 36);
            while (!Level.mapShips(level / 6, level % 6));
            kml.writeProperty("lv", level);
            kml.writeProperty("gt", g.online.totalGameTime);

            return kml;
        }

        public MPPlayer getPlayerById(int id)
        {
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i].id == id)
                {
                    return playerList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// The new player has default fields (id 0, not used). The caller fills them in.
        /// </summary>
        public MPPlayer allocAndGetNewPlayer()
        {
            MPPlayer p = new MPPlayer();
            playerList.Add(p);
            return p;
        }

        public void menuUpdate()
        {
            room.update(g.tordeNoTime.secondsThisFrame);
        }


        /// <summary>
        /// The first frame with time left below zero marks the match finished and opens the end
        /// menu. The menu restarts only below −3; with a 180 s match that means gameTime of at
        /// least 184.
        /// </summary>
        void checkMultiplayerGameEnd()
        {
            int timeLeft = getSecondsLeft();

            if (timeLeft < 0 && !g.online.gameFinished)
            {
                g.online.gameFinished = true;
                g.partida.ingameMenu = IngameMenuType.OnlineEndGame;
            }

            if (timeLeft < -3)
            {
                g.mainFSM.restartMultiplayerMenu();
            }
        }

        /// <summary>
        /// Status is sent after our score is copied in, so every frame carries the current score.
        /// The message queue is then emptied completely before the end check.
        /// </summary>
        public void ingameUpdate()
        {
            gameTime += g.tordeNoTime.secondsThisFrame;
            room.update(g.tordeNoTime.secondsThisFrame);

            MPPlayer me = getPlayerById(g.cfg.onlineID);
            if (me != null)
            {
                me.score = (int)g.partida.onlineScore;
            }

            sendCurrentStatus();

            while (true)
            {
                byte[] msg = getRoomMessage();

                if (msg == null)
                {
                    break;
                }

                processIngameMessage(msg);
            }

            checkMultiplayerGameEnd();

            OnlineHelper.playAudioCue(getSecondsLeft());
        }

        /// <summary>
        /// Reads the type int, then hands off to a handler that keeps reading from br. Unknown
        /// types are ignored, and any exception while reading or handling drops the message
        /// silently.
        /// </summary>
        private void processIngameMessage(byte[] msg)
        {
            try
            {
                br.setData(msg, msg.Length);
                MultiplayerMessage mm = (MultiplayerMessage)br.readInt();

                switch (mm)
                {
                    case MultiplayerMessage.Status:
                        processIngameStatus();
                        break;

                    case MultiplayerMessage.OpenDoor:
                        processOpenDoor();
                        break;

                    case MultiplayerMessage.Damage:
                        processDamage();
                        break;

                    case MultiplayerMessage.ConfirmKill:
                        processConfirmKill();
                        break;

                    case MultiplayerMessage.BroadcastConfirmKill:
                        processBroadcastConfirmKill();
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The sender id is read only to move past it. Only the killer named in the message adds a
        /// kill and 100 score.
        /// </summary>
        private void processConfirmKill()
        {
            int senderId = br.readInt();  // might be spoofed...
            int killerId = br.readInt();

            if (killerId != g.cfg.onlineID)
            {
                return;
            }

            MPPlayer killer = getPlayerById(killerId);

            killer.nKills++;

            g.partida.onlineScore += 100;
        }

        /// <summary>
        /// Looks up both players by the ids in the message and ignores it if either is unknown. The
        /// names then fill the translated "x killed y" text.
        /// </summary>
        private void processBroadcastConfirmKill()
        {
            MPPlayer killer = getPlayerById(br.readInt());
            MPPlayer dead = getPlayerById(br.readInt());

            if (killer == null || dead == null)
            {
                return;
            }

            GameConsole.addMessage(string.Format(g.t("x killed y"), dead.name, killer.name), true);
        }

        /// <summary>
        /// Applied to the local player only when the message is addressed to us, the sender is a
        /// known player, and damage is within 0..200. The hit comes from the attacker's position.
        /// </summary>
        private void processDamage()
        {
            int senderId = br.readInt();  // might be spoofed...
            int receiverId = br.readInt();
            float damage = br.readFloat();

            if (receiverId != g.cfg.onlineID)
            {
                return;
            }

            MPPlayer attacker = g.multiplayer.getPlayerById(senderId);
            if (attacker == null)
            {
                return;
            }

            if (damage < 0 || damage > 200)
            {
                return; // trolling?
            }

            g.player.receiveDamage(attacker.position, attacker, damage);
        }

        /// <summary>
        /// Position is cut to cell indices, e.g. (12.5, 7.5) becomes cell (12,7). Alpha moves from
        /// 255 to 254 only for a door cell still at 255, so repeated messages for the same door do
        /// nothing.
        /// </summary>
        private void processOpenDoor()
        {
            int senderId = br.readInt();
            Vector2 position = br.readVector2();

            Cell cell = g.level.getCellAt((int)position.X, (int)position.Y);
            if (cell != null && cell.relatedObject is DoorObject && cell.wallAlpha == 255)
            {
                cell.wallAlpha -= 1;
            }
        }

        /// <summary>
        /// Fields are read in the exact order sendCurrentStatus writes them. The order counter and
        /// level are read to keep br in step. Echoes of our own status and unknown ids are ignored.
        /// </summary>
        private void processIngameStatus()
        {
            int neworder = br.readInt();
            int id = br.readInt();
            int senderLevel = br.readInt();
            Vector2 pos = br.readVector2();
            Vector2 dir = br.readVector2();
            float hp = br.readFloat();
            bool firing = br.readBool();
            float onlineScore = br.readFloat();
            float multiplayerGameTime = br.readFloat();
            int kills = br.readInt();

            if (id == g.cfg.onlineID)
                return;

            MPPlayer p = getPlayerById(id);

            if (p == null)
                return;

            p.lastComms = g.tordeNoTime.totalMilis;

            p._position = pos;

            Vector2 newdir = dir;

            // Direction is frozen while the player is dead.
            if (p.hp > 0)
                p.direction = newdir;

            // Animations change only when hp crosses zero, either down (dying) or up (respawning).
            if (hp <= 0 && p.hp > 0)
            {
                p.anim.setAnimation(Anim.Die, false);
            }

            if (p.hp <= 0 && hp > 0)
            {
                p.anim.setAnimation(Anim.Walk, false);
            }
            p.hp = hp;
            // Firing is only ever set here, never cleared.
            p.isFiring |= firing;
            p.score = (int)onlineScore;

            float tleft = multiplayerGameTime;
            // The clock only moves forward, and only when the sender is more than 1 s ahead.
            // Example: ours 50.0 and theirs 51.5 make ours 51.5; theirs 50.8 changes nothing.
            if (g.multiplayer.gameTime + 1f < tleft)
            {
                gameTime = tleft;
            }

            p.nKills = kills;
        }

        /// <summary>
        /// Sent reliably to the killer only.
        /// </summary>
        public void confirmKill(int killerID)
        {
            bw.clear();
            bw.write((int)MultiplayerMessage.ConfirmKill);
            bw.write(g.cfg.onlineID);
            bw.write(killerID);
            sendReliableMessage(bw, killerID);
        }

        /// <summary>
        /// Sent unreliably to the whole room.
        /// </summary>
        public void broadcastKill(int killerID)
        {
            bw.clear();
            bw.write((int)MultiplayerMessage.BroadcastConfirmKill);
            bw.write(g.cfg.onlineID);
            bw.write(killerID);
            sendUnreliableMessage(bw);
        }

        public void sendOpenDoor(DoorObject door)
        {
            bw.clear();
            bw.write((int)MultiplayerMessage.OpenDoor);
            bw.write(g.cfg.onlineID);
            bw.write(door.position);
            sendUnreliableMessage(bw);
        }

        /// <summary>
        /// Never sends damage to ourselves.
        /// </summary>
        public void sendDamage(MPPlayer target, float damage)
        {
            if (target.isMe())
                return;

            bw.clear();
            bw.write((int)MultiplayerMessage.Damage);
            bw.write(g.cfg.onlineID);
            bw.write(target.id);
            bw.write(damage);
            sendUnreliableMessage(bw);
        }

        /// <summary>
        /// Needs the local player to be in playerList, because me.nKills is read. stOrder goes up
        /// by one per message.
        /// </summary>
        void sendCurrentStatus()
        {
            MPPlayer me = getPlayerById(g.cfg.onlineID);

            bw.clear();
            bw.write((int)MultiplayerMessage.Status);
            bw.write(stOrder++);
            bw.write(g.cfg.onlineID);
            bw.write(level);
            bw.write(g.player.position);
            bw.write(g.player.direction);
            bw.write(g.player.hp);
            bw.write(WeaponManager.isFiring());
            bw.write(g.partida.onlineScore);
            bw.write(g.multiplayer.gameTime);
            bw.write(me.nKills);
            sendUnreliableMessage(bw);
        }

        /// <summary>
        /// The values are written as ints on the wire, so the order of the members is part of the
        /// message format.
        /// </summary>
        private enum MultiplayerMessage
        {
            Status,
            OpenDoor,
            Damage,
            ConfirmKill,

            // Broadcasted by the killee. Used to show name of murderer
            // with name of victim on game console
            BroadcastConfirmKill 
        }

        int stOrder = 0;
        MyBinaryWriter bw = new MyBinaryWriter(1012);
        MyBinaryReader br = new MyBinaryReader();
    }
}

/*
 * Runs the local wifi lobby. Peers announce themselves with keepalive messages, one player presses
 * start, and after a countdown each device loads the same level as an online game. Initialize
 * creates g.multiplayer. Each Update first handles clicks, then handshakeUpdate pumps the network,
 * parses queued messages and moves the OnlineStatus state machine from Initializing to
 * WaitingInMenu to PreparingGame. The launcher sends startMessage reliably to each listed player.
 * A receiver switches to PreparingGame on the first start, and when timeToStart runs out,
 * startOnlineGame maps the agreed level onto g.partida. Several paths set g.multiplayer to null,
 * so code after them re-checks it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Snippets;

namespace TordeNo.Menu
{
    class MenuWifi : GenericMenu
    {
        enum OnlineStatus
        {
            Initializing,
            WaitingInMenu,
            PreparingGame,
            Playing,
        }

        private OnlineStatus onlineStatus;
        private int lastKeepAlive;
        /// <summary>
        /// Countdown in milliseconds from TotalTimeToStart to startOnlineGame, reduced by each
        /// frame's duration.
        /// </summary>
        int timeToStart;
        /// <summary>
        /// Id of the player whose start message opened PreparingGame; -1 until then.
        /// </summary>
        int masterPlayerID = -1;
        /// <summary>
        /// Start message built by this device when it launches. It stays null on devices that only
        /// received a start, which is how PreparingGame tells the two apart.
        /// </summary>
        KMLWriter startMessage;
        const int TotalTimeToStart = 1000;

        /// <summary>
        /// Makes the version-mismatch exit run only once, even if more mismatching keepalives
        /// arrive.
        /// </summary>
        bool updateMessageShown = false;
        /// <summary>
        /// True once a start message has moved the lobby to PreparingGame; the start button refuses
        /// to send another start in that state.
        /// </summary>
        bool startReceived
        {
            get { return onlineStatus == OnlineStatus.PreparingGame; }
        }

        public override void Initialize()
        {
            g.multiplayer = new Multiplayer();
            g.multiplayer.initialize();
            onlineStatus = OnlineStatus.Initializing;
        }
        void leaveRoom()
        {
            g.multiplayer.close();
        }

        /// <summary>
        /// Falls back to "Unnamed" when the configured name is null, empty or whitespace, so
        /// keepalives and start messages always carry a name.
        /// </summary>
        string getPlayerName()
        {
            string playerName = g.cfg.playerName;
            if (string.IsNullOrWhiteSpace(playerName))
            {
                playerName = "Unnamed";
            }
            return playerName;
        }

        /// <summary>
        /// Drains up to 30 queued room messages per frame and dispatches them by their "a" action.
        /// A null message or a tree that fails to parse ends the drain early, and unknown actions
        /// are skipped. g.multiplayer is re-checked on each pass because a version-mismatch
        /// keepalive closes and nulls it mid-loop.
        /// </summary>
        void processMessages()
        {
            int n;
            int aux = 30;   // Parse a maximum number of messages at a time.
            if (g.multiplayer == null)
            {
                return;
            }
            for (n = 0; n < aux; n++)
            {
                if (g.multiplayer == null)
                {
                    return;
                }
                byte[] message = g.multiplayer.getRoomMessage();
                KMLTree tree = KMLTree.createKMLTree(message);
                if (message == null || tree == null)
                {
                    return;
                }
                var s = tree.getString("a", "");
                switch (s)
                {
                    case "KA":
                        processKeepalive(tree);
                        break;
                    case "start":
                        processStart(tree);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles a peer's keepalive. A nonzero version shows the update notice once, leaves the
        /// menu and drops the connection. Otherwise the sender is found by uid; an unknown sender
        /// gets a new slot filled from the message's name and platform. If no slot can be
        /// allocated, the message is dropped. lastComms is refreshed, which keeps the player drawn
        /// as active in renderWifiData.
        /// </summary>
        private void processKeepalive(KMLTree tree)
        {
            if (tree.getInt("v", 0) != 0)
            {
                if (!updateMessageShown)
                {
                    updateMessageShown = true;
                    g.menuManager.back();
                    Tools.asyncMessageBox("", "Same version is required to play wifi. Please update game.");
                    leaveRoom();
                    g.multiplayer = null;
                }
                return;
            }
            int uid = tree.getInt("uid", -1);
            var player = g.multiplayer.getPlayerById(uid);
            if (player == null)
            {
                player = g.multiplayer.allocAndGetNewPlayer();
                if (player == null)
                {
                    return;
                }
                player.name = tree.getString("nm", "unnamed");
                player.platform = tree.getString("pl", "");
                player.id = uid;
                player.used = true;
            }
            player.lastComms = g.tordeNoTime.totalMilis;
        }

        /// <summary>
        /// Handles a start message, ignoring senders never seen in a keepalive. The first start
        /// while waiting fixes the master id, the level, the shared game time and the 1000 ms
        /// countdown. Later starts change only level and time, and only when the sender's id is
        /// greater than masterPlayerID, which itself stays unchanged. With master 5, for example, a
        /// start from 9 overwrites and a start from 3 does not.
        /// </summary>
        private void processStart(KMLTree tree)
        {
            int uid = tree.getInt("uid", -1);
            var player = g.multiplayer.getPlayerById(uid);
            if (player == null)
            {
                return;
            }
            player.lastComms = g.tordeNoTime.totalMilis;

            if (onlineStatus == OnlineStatus.WaitingInMenu)
            {
                onlineStatus = OnlineStatus.PreparingGame;
                timeToStart = TotalTimeToStart;
                masterPlayerID = player.id;
                g.multiplayer.level = tree.getInt("lv", -1);
                g.online.totalGameTime = tree.getInt("gt", -1);
            }

            if (masterPlayerID.CompareTo(player.id) < 0)
            {
                g.multiplayer.level = tree.getInt("lv", -1);
                g.online.totalGameTime = tree.getInt("gt", -1);
            }
        }

        /// <summary>
        /// Broadcasts this device's presence unreliably with version 0, its online id, name and
        /// store platform. processKeepalive on peers reads back a, v, uid, nm and pl, so these keys
        /// must match.
        /// </summary>
        void sendKeepalive()
        {
            KMLWriter writer = new KMLWriter(new MemoryStream());
            writer.writeProperty("a", "KA");    // Action
            writer.writeProperty("v", 0);   // Version
            writer.writeProperty("uid", g.cfg.onlineID);    // UID
            writer.writeProperty("st", 1);  // Connection Status
            writer.writeProperty("nm", getPlayerName());    // Nick
            writer.writeProperty("pl", PlatformInfo.getStoreSmallName());    // Platform
            g.multiplayer.sendUnreliableMessage(writer);
        }

        /// <summary>
        /// Builds the start message on top of the writer from decideGame and adds this device's
        /// uid, status and name. processStart on receivers looks the sender up by uid and also
        /// reads lv and gt, which this method does not write itself.
        /// </summary>
        void buildStartGameMessage()
        {
            KMLWriter writer = g.multiplayer.decideGame();
            writer.writeProperty("uid", g.cfg.onlineID);
            writer.writeProperty("st", 1);  // Connection status
            writer.writeProperty("nm", getPlayerName());
            startMessage = writer;
        }

        /// <summary>
        /// Per-frame network step: pump the multiplayer layer, parse messages, then act on the
        /// current stage. Initializing moves straight to WaitingInMenu with lastKeepAlive reset to
        /// 0, so the first keepalive goes out on the next frame.
        /// </summary>
        void handshakeUpdate()
        {
            if (g.multiplayer == null)
            {
                return;
            }
            g.multiplayer.menuUpdate();
            processMessages();
            if (g.multiplayer == null)
            {
                return;
            }

            switch (onlineStatus)
            {
                case OnlineStatus.Initializing:
                    onlineStatus = OnlineStatus.WaitingInMenu;
                    lastKeepAlive = 0;
                    break;
                case OnlineStatus.WaitingInMenu:
                    // In the lobby, a keepalive goes out once more than 250 ms have passed since
                    // the last one.
                    if (lastKeepAlive + 250 < g.tordeNoTime.totalMilis)
                    {
                        lastKeepAlive = g.tordeNoTime.totalMilis;
                        sendKeepalive();
                    }
                    break;
                case OnlineStatus.PreparingGame:
                    // While preparing, the pace rises to every 100 ms, but only devices without a
                    // startMessage send, so the launcher stays silent during the countdown.
                    if (lastKeepAlive + 100 < g.tordeNoTime.totalMilis)
                    {
                        lastKeepAlive = g.tordeNoTime.totalMilis;
                        // This is not the launcher. Let him talk.
                        if (startMessage == null)
                        {
                            sendKeepalive();
                        }
                    }
                    // secondsThisFrame is converted to milliseconds; e.g. at 0.016 s per frame,
                    // the 1000 ms countdown lasts about 63 frames.
                    timeToStart -= (int)(g.tordeNoTime.secondsThisFrame * 1000);
                    if (timeToStart <= 0)
                    {
                        startOnlineGame();
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns the agreed lobby state into a running online game and reports the start to
        /// tracking.
        /// </summary>
        void startOnlineGame()
        {
            g.multiplayer.initializeOtherPlayers();
            g.multiplayer.gameTime = 0;
            MultiplayerRender.initialize();

            // Set the game mode (always cash for online).
            g.partida.dificultat = 2;
            int scenario = g.multiplayer.level;
            // The level number splits into city and level at six levels per city; e.g. level 14
            // gives city 2, level 2.
            g.partida.nCity = g.multiplayer.level / 6;
            g.partida.nLevel = g.multiplayer.level % 6;
            g.partida.onlineGame = true;

            g.game.loadLevel();
            g.mainFSM.initPlay();
            Sound.playSfx(Sound.accept);

            TrackerManager.update(true);
            if (!g.cfg.playedFirstOnlineGame)
            {
                g.cfg.playedFirstOnlineGame = true;
                TrackerManager.trackEvent("wifi_first_game", "1", "");
            }

            // Track users, platforms,...
            TrackerManager.trackEvent("wifi_start", g.multiplayer.playerList.Count().ToString(), "");
            // Builds a comma-separated list of distinct platforms in player order; players on "x",
            // "x", "y" yield "x,y".
            List<string> codes = new List<string>();
            string txt = "";
            foreach (MPPlayer mp in g.multiplayer.playerList)
            {
                if (!codes.Contains(mp.platform))
                {
                    if (txt != "")
                    {
                        txt += ",";
                    }
                    codes.Add(mp.platform);
                    txt += mp.platform;
                }
            }
            TrackerManager.trackEvent("wifi_platforms", txt, "");
        }

        public override void Update(TordeNoTime gameTime)
        {
            updateControl(gameTime);
            handshakeUpdate();
        }

        /// <summary>
        /// Handles lobby input. Back leaves the room and nulls g.multiplayer before returning, so
        /// handshakeUpdate stops at its null check in the same Update.
        /// </summary>
        public void updateControl(TordeNoTime gameTime)
        {
            if (g.backPressed)
            {
                g.backPressed = false;
                g.menuManager.back();
                Sound.playSfx(Sound.back);
                leaveRoom();
                g.multiplayer = null;
                return;
            }

            string clickKey;
            if (MenuGenerator.RtUpdate(out clickKey))
            {
                switch (clickKey)
                {
                    case "back":
                        g.backPressed = true;
                        break;
                    case "startBtn":
                        // Starting is refused with the back sound when a start is already under
                        // way or fewer than two players are active.
                        if (startReceived || g.multiplayer.getActivePlayerCount() < 2)
                        {
                            Sound.playSfx(Sound.back);
                        }
                        else
                        {
                            Sound.playSfx(Sound.accept);
                            buildStartGameMessage();
                            // The same writer goes to each player in playerList, addressed by id,
                            // over the reliable channel.
                            for (int n = 0; n < g.multiplayer.playerList.Count; n++)
                            {
                                MPPlayer p = g.multiplayer.playerList[n];
                                g.multiplayer.sendReliableMessage(startMessage, p.id);
                            }
                        }
                        break;
                }
            }

            base.Update(gameTime);
        }

        void renderOptions(TordeNoTime gameTime)
        {
            int y = 120;

            MenuGfx.addBackButton("back", 10, 90);
            int x = g.guiWidth / 4;

            // The start button is drawn only when more than one player is active, matching the
            // check in updateControl.
            if (g.multiplayer.getActivePlayerCount() > 1)
            {
                Gui.OptionButton.drawButton("startBtn", "startBtn", 115, y + 130, Color.White, 180);
            }
        }

        /// <summary>
        /// Draws the lobby panel. A search caption blinks, shown for 900 ms of every 1200 ms. Below
        /// it is a list of at least eight 24-pixel slots, spaced 32 pixels apart from y=197. A slot
        /// is grey when it has no player, the player is unused, or nothing has been heard from it
        /// for over 3000 ms; otherwise it is cyan and shows the player's name.
        /// </summary>
        void renderWifiData()
        {
            var flags = PrintFlags.Center | PrintFlags.VCenter;
            int x = g.guiWidth / 2 + 70;

            Rectangle rect = new Rectangle(x - 240, 85, 480, 378);
            RectangleDrawer.draw(g.guiSpriteBatch, rect, new Color(0, 0, 128, 128));

            if (g.tordeNoTime.totalMilis % 1200 < 900)
            {
                g.menuFont.setDefaultColor(Color.White);

                g.menuFont.withScale(.9f).print(g.spriteBatch, x, 100, "search_wifi", flags);
                g.menuFont.withScale(.7f).print(g.spriteBatch, x, 125, "(Android,Windows Phone,iPhone)", flags);
            }

            g.menuFont.print(g.guiSpriteBatch, x, 160, "PLAYERS FOUND:", flags);

            int count = g.multiplayer.playerList.Count();
            if (count < 8)
            {
                count = 8;
            }
            int n;
            int m;
            m = 0;
            for (n = 0; n < count; n++)
            {
                int y0 = 197 + m * 32;
                rect = new Rectangle(x - 110, y0, 220, 24);
                if (n >= g.multiplayer.playerList.Count ||
                    g.multiplayer.playerList[n].used == false ||
                    g.multiplayer.playerList[n].lastComms + 3000 < g.tordeNoTime.totalMilis)
                {
                    RectangleDrawer.draw(g.spriteBatch, rect, Color.Gray);
                    m++;
                }
                else
                {
                    RectangleDrawer.draw(g.spriteBatch, rect, Color.Cyan);
                    string name = g.multiplayer.playerList[n].name;
                    g.menuFont.setScale(.75f);
                    g.menuFont.print(g.guiSpriteBatch, x, y0 + 3, name, flags | PrintFlags.Scale);
                    m++;
                }
            }
        }

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground(Color.Gray);
            MenuGenerator.RtDraw();
            renderOptions(gt);
            renderWifiData();
        }
    }
}

/*
 * Wraps Google Play Games real-time multiplayer for the game. It creates auto-matched rooms or
 * opens the opponent picker, shows the waiting room, and tracks the current room and the local
 * participant id. Room events are passed on to the RoomCreated and PlayerListChanged subscribers.
 * The object registers itself as room, status and message listener when it builds the room config,
 * so the room callbacks arrive on its own methods. Incoming messages are copied into a locked FIFO
 * list that the game drains with getQueuedMessage, while sends go straight to the room set by
 * OnRoomCreated or OnRoomConnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.App;
using Android.Content;
using Android.OS;

using Android.Gms.Games.MultiPlayer;
using Android.Gms.Games.MultiPlayer.RealTime;
using Android.Gms.Games.MultiPlayer.TurnBased;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Snippets;
using System.Diagnostics;
using System.IO;
using Activity = Android.App.Activity;

namespace TordeNo
{
    public class GPSOnlineObject : Java.Lang.Object, IRealTimeMessageReceivedListener, IRoomStatusUpdateListener, IRoomUpdateListener
    {
        const int RC_SELECT_PLAYERS = 10000;
        const int RC_WAITING_ROOM = 10002;

        IRoom currentRoom;
        string myParticipantId;

        public GPSOnlineStatus status;

        /// <summary>
        /// Null when g.gamesServices is null or is not a GooglePlayHelper, because of the as cast
        /// and ?. access; the calls below pass it to the Games APIs as it is.
        /// </summary>
        IGoogleApiClient mGoogleApiClient { get { return (g.gamesServices as GooglePlayHelper)?.mGoogleApiClient; } }
        public event System.Action<bool> RoomCreated;
        public event System.Action<IRoom> PlayerListChanged;
        /// <summary>
        /// Refers to the nested Stats struct below, which hides the TordeNo.Stats class inside this
        /// type; being a struct field, it is updated in place by the ++ calls.
        /// </summary>
        public Stats stats;
        public void update()
        {
        }

        public void startQuickGame()
        {
            // Asks for 3 to 7 auto-matched opponents with no exclusive role mask; with the local
            // player that makes 4 to 8 participants, which fits the 4-player minimum the waiting
            // room is given.
            Bundle am = RoomConfig.CreateAutoMatchCriteria(3, 7, 0);

            // build the room config:
            RoomConfig.Builder roomConfigBuilder = makeBasicRoomConfigBuilder();
            roomConfigBuilder.SetAutoMatchCriteria(am);
            RoomConfig roomConfig = roomConfigBuilder.Build();

            // create room:
            GamesClass.RealTimeMultiplayer.Create(mGoogleApiClient, roomConfig);

            // prevent screen from sleeping during handshake
            ((Activity)g.activity).Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            status = GPSOnlineStatus.CreatingRoom;
            // Messages left over from an earlier room are dropped, so getQueuedMessage only
            // returns ones received after this request.
            messageQueueForPlayer.Clear();
        }

        public bool isConnected()
        {
            return true;
        }

        public string getMyID()
        {
            return myParticipantId;
        }

        public void invitePlayers()
        {
            // Lets the user pick between 1 and 3 opponents; the picker's result comes back tagged
            // with RC_SELECT_PLAYERS.
            Intent intent = GamesClass.RealTimeMultiplayer.GetSelectOpponentsIntent(mGoogleApiClient, 1, 3);
            ((Activity)g.activity).StartActivityForResult(intent, RC_SELECT_PLAYERS);
        }

        private RoomConfig.Builder makeBasicRoomConfigBuilder()
        {
            return RoomConfig.InvokeBuilder(this)
                .SetMessageReceivedListener(this)
                .SetRoomStatusUpdateListener(this);
        }

        public void leaveCurrentRoom()
        {
            // currentRoom is cleared even when the client is disconnected and Leave is skipped, so
            // later calls do nothing until a room is set again.
            if (currentRoom != null && mGoogleApiClient != null)
            {
                if (mGoogleApiClient.IsConnected)
                    GamesClass.RealTimeMultiplayer.Leave(mGoogleApiClient, this, currentRoom.RoomId);
                currentRoom = null;
            }
        }

        public void OnStop()
        {
            leaveCurrentRoom();
        }

        public void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Results for every other request code, RC_SELECT_PLAYERS and RC_WAITING_ROOM
            // included, are ignored here.
            if (requestCode == 10005)
            {
                leaveCurrentRoom();
            }
        }

        public void OnJoinedRoom(int statusCode, IRoom room)
        {
            // A nonzero status code means failure; the handler then only logs, and subscribers are
            // not notified.
            if (statusCode != 0)
            {
                g.log("Joined Room error");
                return;
            }
            g.log("Joined room ok");
            if (RoomCreated != null)
                RoomCreated(statusCode != 0);
        }

        public void OnLeftRoom(int statusCode, string roomId)
        {
            if (statusCode != 0)
            {
                g.log("Left Room error " + roomId);
                return;
            }
            g.log("Left room ok " + roomId);
        }

        public void OnRoomConnected(int statusCode, IRoom room)
        {
            if (statusCode != 0)
            {
                g.log("connected  Room error");
                return;
            }
            else
                g.log("connected room ok");
            // Stored before the participant lookup so that sending and leaving work once the room
            // is connected.
            currentRoom = room;

            GamesClass.Players.GetCurrentPlayer(mGoogleApiClient);
            // The player id differs from the room's participant id, so the room maps one to the
            // other; getMyID returns the mapped value.
            string localPlayerid = GamesClass.Players.GetCurrentPlayerId(mGoogleApiClient);
            myParticipantId = room.GetParticipantId(localPlayerid);

            // Every participant, the local one included, becomes a GamePlayer with its display
            // name and with its participant id as onlineID.
            List<GamePlayer> l = new List<GamePlayer>();
            foreach (Android.Gms.Games.MultiPlayer.IParticipant p in room.Participants)
            {
                GamePlayer gp = new GamePlayer();
                gp.name = p.DisplayName;
                gp.onlineID = p.ParticipantId;
                l.Add(gp);

            }
            OnlineAndroidHelper.setPlayerList(l);
        }

        public void OnRoomCreated(int statusCode, IRoom room)
        {
            if (statusCode != 0)
            {
                g.log("Room error");
                return;
            }
            g.log("Room created");
            // Set before RoomCreated is raised and the waiting room opens, because showWaitingRoom
            // reads currentRoom.
            currentRoom = room;
            if (RoomCreated != null)
                RoomCreated(statusCode != 0);
            showWaitingRoom();
        }

        public void showWaitingRoom()
        {
            // Passed as the number of participants needed before the waiting room lets the game
            // start.
            int MIN_PLAYERS = 4;
            Intent i = GamesClass.RealTimeMultiplayer.GetWaitingRoomIntent(mGoogleApiClient, currentRoom, MIN_PLAYERS);
            ((Activity)g.activity).StartActivityForResult(i, RC_WAITING_ROOM);
        }

        public void sendUnrealiableMessageToRoom(byte[] msg)
        {
            // Needs currentRoom to be set; after leaveCurrentRoom it is null and the RoomId access
            // throws. Unreliable delivery may drop or reorder messages, and the counter counts
            // calls, not deliveries.
            GamesClass.RealTimeMultiplayer.SendUnreliableMessageToOthers(mGoogleApiClient, msg, currentRoom.RoomId);
            stats.sentMessages++;
        }

        public void OnRealTimeMessageReceived(RealTimeMessage message)
        {
            var objeto = message.GetMessageData();
            var obj = objeto[0];
            stats.recvMessages++;
            // Adding and removing take the same lock, so this callback and the code draining the
            // queue never touch the list at once.
            lock (messageQueueForPlayer)
            {
                OnlineMessage om = new OnlineMessage();
                // Each message keeps its own stream over the received bytes, tagged with the
                // sender's participant id.
                om.message = new MemoryStream(objeto);
                om.sender = message.SenderParticipantId;
                messageQueueForPlayer.Add(om);
            }
        }

        List<OnlineMessage> messageQueueForPlayer = new List<OnlineMessage>();

        /// <summary>
        /// Returns the oldest queued message, or null when none is waiting; RemoveAt(0) shifts the
        /// remaining items, so each call costs time in proportion to the queue length.
        /// </summary>
        public OnlineMessage getQueuedMessage()
        {
            lock (messageQueueForPlayer)
            {

                if (messageQueueForPlayer.Count == 0) return null;
                var om = messageQueueForPlayer[0];
                this.messageQueueForPlayer.RemoveAt(0);
                return om;
            }
        }


        public void OnConnectedToRoom(IRoom room)
        {
            if (PlayerListChanged != null)
                this.PlayerListChanged(room);
        }

        public void OnDisconnectedFromRoom(IRoom room)
        {

        }

        public void OnP2PConnected(string participantId)
        {

        }

        public void OnP2PDisconnected(string participantId)
        {

        }

        public void OnPeerDeclined(IRoom room, IList<string> participantIds)
        {

        }

        public void OnPeerInvitedToRoom(IRoom room, IList<string> participantIds)
        {

        }

        /// <summary>
        /// Joins, leaves and peer connection changes all hand the updated room to PlayerListChanged
        /// so listeners can rebuild their player list.
        /// </summary>
        public void OnPeerJoined(IRoom room, IList<string> participantIds)
        {
            if (PlayerListChanged != null)
                this.PlayerListChanged(room);
        }

        public void OnPeerLeft(IRoom room, IList<string> participantIds)
        {
            if (PlayerListChanged != null)
                this.PlayerListChanged(room);
        }

        public void OnPeersConnected(IRoom room, IList<string> participantIds)
        {
            if (PlayerListChanged != null)
                this.PlayerListChanged(room);
        }

        public void OnPeersDisconnected(IRoom room, IList<string> participantIds)
        {
            if (PlayerListChanged != null)
                this.PlayerListChanged(room);
        }

        public void OnRoomAutoMatching(IRoom room)
        {

        }

        public void OnRoomConnecting(IRoom room)
        {

        }

        public struct Stats
        {
            public int nConnections;
            public int recvMessages;
            public int sentMessages;
            public int sendFail;
        }

        public enum GPSOnlineStatus
        {
            Disconnected,
            CreatingRoom,
            WaitingPeers
        }
    }

    public class OnlineMessage
    {
        public string sender;
        public MemoryStream message;
    }
}

using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.Gms.Games.MultiPlayer;
using Android.Gms.Games.MultiPlayer.RealTime;
using Android.OS;
using Java.Lang;
using Snippets;

namespace TordeNo
{
    /// <summary>
    /// Implements the three room listener interfaces itself, and makeBasicRoomConfigBuilder passes
    /// this instance as every listener, so all room, status and message callbacks arrive here. It
    /// derives from Java.Lang.Object so Xamarin can hand it to Java as a listener.
    /// </summary>
    public class GPSOnlineServer : Java.Lang.Object, IRealTimeMessageReceivedListener,
                            IRoomStatusUpdateListener, IRoomUpdateListener
    {

        // Client used to sign in with Google APIs
        IGoogleApiClient mGoogleApiClient
        {
            // Read through g.gamesServices on every access. It is null when that is not a
            // GooglePlayHelper, and only leaveCurrentRoom checks for that.
            get { return (g.gamesServices as GooglePlayHelper)?.mGoogleApiClient; }
        }

        // Room ID where the currently active game is taking place; null if we're
        // not playing.
        IRoom currentRoom = null;

        // My own participant ID in the room.
        // In GPS Online Server the IDs are opaque "participant Ids".
        string myParticipantId;

        /// <summary>
        /// Request codes matched in OnActivityResult. They must stay distinct from each other and
        /// from 10005, which OnActivityResult also treats specially.
        /// </summary>
        const int RC_SELECT_PLAYERS = 10000;
        const int RC_WAITING_ROOM = 10002;

        // Are we currently in the Waiting room
        bool showingWaitingRoom = false;

        // Messages that have been received from the server and are pending process by the game.
        List<OnlineMessage> messageQueueForPlayer = new List<OnlineMessage>();

        // Called when we are connected to the room. We're not ready to play yet! (maybe not everybody
        // is connected yet).
        public event System.Action<bool> RoomCreated;

        // Called when waiting room UI has finished.
        public event System.Action<bool> WaitingRoomResult;

        // Called when we get deactivated.  
        public event System.Action Deactivated;

        // Called When the game is ready
        public event System.Action<IRoom> RoomReady;

        // Called when the room's peers change
        public event System.Action<IRoom> PlayerListChanged;

        // Called When a player leaves game
        public event System.Action<string> PlayerLeft;

        // Called when players are invited
        public event System.Action<int> PlayersInvited;

        // struct for debugging
        public struct Stats
        {
            public int nConnections;
            public int recvMessages;
            public int sentMessages;
            public int sendFail;
        }
        public Stats stats;

        /// <summary>
        /// Drops every subscriber of these events, so handlers must be attached after this call.
        /// PlayersInvited, showingWaitingRoom and stats are not reset here.
        /// </summary>
        public void initialize()
        {
            // Reset 
            currentRoom = null;
            RoomCreated = null;
            WaitingRoomResult = null;
            RoomReady = null;
            PlayerListChanged = null;
            PlayerLeft = null;
            myParticipantId = null;
            Deactivated = null;
            messageQueueForPlayer.Clear();
        }

        public void update()
        {
            // nada que hacer.
        }

        /// <summary>
        /// The trailing 0 is the exclusive role bitmask, meaning no role constraint. Room results
        /// come back later through OnRoomCreated and OnRoomConnected.
        /// </summary>
        public void startQuickGame(int minOpponents, int maxOpponents)
        {
            // auto-match criteria to invite random automatch opponents.
            Bundle am = RoomConfig.CreateAutoMatchCriteria(minOpponents, maxOpponents, 0);

            // build the room config:
            RoomConfig roomConfig = makeBasicRoomConfigBuilder().SetAutoMatchCriteria(am).Build();

            // create room:
            GamesClass.RealTimeMultiplayer.Create(mGoogleApiClient, roomConfig);

            // prevent screen from sleeping during handshake
            ((Activity)g.activity).Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);

            // reset queues..
            messageQueueForPlayer.Clear();
        }

        /// <summary>
        /// Callers cannot use this to detect a lost connection; disconnection is reported only
        /// through OnDeactivated and the peer callbacks.
        /// </summary>
        public bool isConnected()
        {
            // Always return true, because I don't know when the server is disconnected in the background.
            return true;
        }

        public string getMyID()
        {
            // Null until OnRoomConnected has run for the current room.
            return myParticipantId;
        }

        public void invitePlayers(int minOpponents, int maxOpponents)
        {
            g.log("Called invitePlayers");

            // launch the player selection screen
            Intent intent = GamesClass.RealTimeMultiplayer.GetSelectOpponentsIntent(mGoogleApiClient, minOpponents, maxOpponents);
            ((Activity)g.activity).StartActivityForResult(intent, RC_SELECT_PLAYERS);
        }

        public void acceptInvitation(IInvitation inv)
        {
            // accept invitation
            RoomConfig.Builder roomConfigBuilder = makeBasicRoomConfigBuilder();
            roomConfigBuilder.SetInvitationIdToAccept(inv.InvitationId);
            GamesClass.RealTimeMultiplayer.Join(mGoogleApiClient, roomConfigBuilder.Build());

            // prevent screen from sleeping during handshake
            ((Activity)g.activity).Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);

            // reset queues..
            messageQueueForPlayer.Clear();
        }

        // returns a shiny new RoomConfig.Builder -- already set up with the correct
        // room status and room message listeners.
        RoomConfig.Builder makeBasicRoomConfigBuilder()
        {
            // Passing this to InvokeBuilder registers it as the IRoomUpdateListener, which
            // receives OnRoomCreated, OnJoinedRoom, OnLeftRoom and OnRoomConnected.
            return RoomConfig.InvokeBuilder(this)
                                  .SetMessageReceivedListener(this)
                                  .SetRoomStatusUpdateListener(this);
        }

        // Returns the current room in use
        public IRoom getRoom()
        {
            return currentRoom;
        }

        // Leave the room, if we are in one.
        public void leaveCurrentRoom()
        {
            // Leave is only sent while the client is connected. The keep-screen-on flag and
            // currentRoom are still cleared when it is not, so local state never keeps a dead
            // room.
            if (currentRoom != null && mGoogleApiClient != null)
            {
                if (mGoogleApiClient.IsConnected)
                {
                    GamesClass.RealTimeMultiplayer.Leave(mGoogleApiClient, this, currentRoom.RoomId);
                    g.log("leaveCurrentRoom");
                }
                // resume screen sleep.
                ((Activity)g.activity).Window.ClearFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
                // Cleared right away, without waiting for OnLeftRoom, which only logs.
                currentRoom = null;
            }
        }

        public void OnStop()
        {
            leaveCurrentRoom();
        }

        public void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            Bundle extras = null;

            g.log("ReqCode " + requestCode);
            if (requestCode == 10005)
            {
                leaveCurrentRoom();
            }

            if (requestCode == RC_WAITING_ROOM)
            {
                // we got the result from the "waiting room" UI.
                showingWaitingRoom = false;

                // The event fires before leaveCurrentRoom, so handlers still see currentRoom. It
                // receives false on cancel as well as on failure.
                WaitingRoomResult?.Invoke((int)resultCode == (int)Result.Ok);
                if ((int)resultCode != (int)Result.Ok)
                {
                    // player indicated that they want to leave the room
                    leaveCurrentRoom();
                }
            }

            if (requestCode == RC_SELECT_PLAYERS)
            {
                // we got the result from the "select players" UI
                if ((int)resultCode != (int)Result.Ok)
                {
                    // A count of 0 tells subscribers the selection was cancelled and no room is
                    // created.
                    PlayersInvited?.Invoke(0);
                    // player canceled the dialog
                    return;
                }

                // get the invitee list and automatch criteria
                IList<string> invitees = data.GetStringArrayListExtra("players");
                // A missing extra reads as 0. A minimum of 0 means no auto-match slots, so the
                // room holds only the chosen invitees.
                int minAutoMatchPlayers = data.GetIntExtra("min_automatch_players", 0);
                int maxAutoMatchPlayers = data.GetIntExtra("max_automatch_players", 0);

                if (minAutoMatchPlayers > 0)
                {
                    extras = RoomConfig.CreateAutoMatchCriteria( minAutoMatchPlayers, maxAutoMatchPlayers, 0);
                }
                else
                {
                    extras = null;
                }
                
                // create the room and specify a variant if appropriate
                PlayersInvited?.Invoke(invitees.Count);

                // Subscribers learn the invitee count before the room is requested. Auto-match
                // criteria are added only when the picker asked for them.
                RoomConfig.Builder rtmConfigBuilder = makeBasicRoomConfigBuilder();
                rtmConfigBuilder.AddPlayersToInvite(invitees);
                if (extras != null)
                {
                    rtmConfigBuilder.SetAutoMatchCriteria(extras);
                }
                RoomConfig roomConfig = rtmConfigBuilder.Build();
                GamesClass.RealTimeMultiplayer.Create(mGoogleApiClient, roomConfig);

                // prevent screen from sleeping during handshake
                ((Activity)g.activity).Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);

                // reset queues..
                messageQueueForPlayer.Clear();
            }
        }


        /// <summary>
        /// Launching the waiting room starts another activity, so a deactivation while it is shown
        /// is expected and must not drop the room. Only an online game in the playing state is torn
        /// down.
        /// </summary>
        public void OnDeactivated()            
        {
            // Leave room.

            if (g.online.onlineGame && !showingWaitingRoom && g.status == FSMStatus.FSM_PLAYING)
            {
                g.online.server?.leaveCurrentRoom();
                Deactivated?.Invoke();
                Tools.asyncMessageBox("Disconnection", "You have been disconnected from the online room");
            }
        }

        public void showWaitingRoom()
        {
            // Set before the activity starts, so the deactivation it causes is ignored by
            // OnDeactivated.
            showingWaitingRoom = true;
            g.log("showWaitingRoom");
            // show the waiting room UI
            int minPlayersToStart = 4;
            // The waiting room UI offers to start only once this many participants are connected.
            Intent waitingRoom = GamesClass.RealTimeMultiplayer.GetWaitingRoomIntent(mGoogleApiClient, currentRoom, minPlayersToStart);
            ((Activity)g.activity).StartActivityForResult(waitingRoom, RC_WAITING_ROOM);
        }



        /*
         * COMMUNICATIONS SECTION. Methods that implement the game's network
         * protocol.
         */

        // Called when we need to send a reliable message
        // taken from: https://developers.google.com/games/services/android/multiplayer_realtime#broadcasting_final_score
        public void sendReliableMessageToRoom(byte[] msg)
        {
            // One reliable send per participant ID. A failure for one participant is swallowed, so
            // the rest still receive the message. sentMessages counts only sends that did not
            // throw.
            for (int i = 0; i < currentRoom.ParticipantIds.Count; i++)
            {
                string partId = currentRoom.ParticipantIds[i];
                try
                {
                    // The null callback means no delivery confirmation is requested.
                    GamesClass.RealTimeMultiplayer.SendReliableMessage(mGoogleApiClient, null, msg, currentRoom.RoomId, partId);
                    stats.sentMessages++;
                }
                catch
                {
                }
            }
        }

        // Called when we need to send an unreliable message
        public void sendUnrealiableMessageToRoomToOthers(byte[] msg)
        {
            try
            {
                GamesClass.RealTimeMultiplayer.SendUnreliableMessageToOthers(mGoogleApiClient, msg, currentRoom.RoomId);
                stats.sentMessages++;
            }
            catch
            {
            }
        }

        // Only return messages sent by others
        public OnlineMessage getQueuedMessage()
        {
            // Callbacks enqueue under this same lock, so enqueue and dequeue never interleave.
            // Messages come out oldest first, and the method returns null when the queue is empty.
            lock (messageQueueForPlayer)
            {
                if (messageQueueForPlayer.Count == 0)
                {
                    return null;
                }
                OnlineMessage v = messageQueueForPlayer[0];
                messageQueueForPlayer.RemoveAt(0);
                return v;
            }
        }

        /*
         * ROOM STATUS UPDATE CALLBACKS
         */

        // Called when we are connected to the room. We're not ready to play yet! (maybe not everybody
        // is connected yet).
        public void OnJoinedRoom(int statusCode, IRoom room)
        {
            if (statusCode != GamesStatusCodes.StatusOk)
            {
                g.log("Joined Room error");
                RoomCreated?.Invoke(false);
                return;
            }
            g.log("Joined room ok");
            currentRoom = room;            
            // On a non-OK status currentRoom keeps its previous value; at this point the argument
            // is always true.
            RoomCreated?.Invoke(statusCode == GamesStatusCodes.StatusOk);
        }


        // Called when we've successfully left the room (this happens a result of voluntarily leaving
        // via a call to leaveCurrentRoom()).
        public void OnLeftRoom(int statusCode, string roomId)
        {
            if (statusCode != GamesStatusCodes.StatusOk) {
                g.log("Left Room error " + roomId );
                return;
            }
            g.log("Left room ok " + roomId);
        }

        // Called when room is fully connected.
        public void OnRoomConnected(int statusCode, IRoom room)
        {
            if (statusCode != GamesStatusCodes.StatusOk)
            {
                g.log("OnRoomConnected error");
                return;
            }
            else
            {
                g.log("OnRoomConnected ok");
            }
            // Replaces the room object with the fully connected one before the participant ID is
            // resolved from it.
            currentRoom = room;

            // Guarda mi participant ID en la comunicacion online
            GamesClass.Players.GetCurrentPlayer(mGoogleApiClient);
            string playerId = GamesClass.Players.GetCurrentPlayerId(mGoogleApiClient);
            // The participant ID is specific to this room and differs from the player ID, so it is
            // looked up again on every connect.
            myParticipantId = room.GetParticipantId(playerId);

            RoomReady?.Invoke(currentRoom);
        }

        // Called when room has been created
        public void OnRoomCreated(int statusCode, IRoom room)
        {
            if (statusCode != GamesStatusCodes.StatusOk)
            {
                g.log("OnRoomCreated error");
                RoomCreated?.Invoke(false);
                return;
            }
            g.log("OnRoomCreated OK");
            currentRoom = room;
            RoomCreated?.Invoke(statusCode == GamesStatusCodes.StatusOk);
        }

        /*
         * MESSAGE RECEIVED CALLBACK
         */

        // Called when we receive a real-time message from the network.
        public void OnRealTimeMessageReceived(RealTimeMessage message)
        {
            byte[] buf = message.GetMessageData();
            char header = (char)buf[0];

            stats.recvMessages++;

            lock (messageQueueForPlayer)
            {
                OnlineMessage v = new OnlineMessage();
                // Each message owns its received buffer as a stream positioned at the start, and
                // its sender is recorded for the consumer.
                v.message = new MemoryStream(buf);
                v.sender = message.SenderParticipantId;

                messageQueueForPlayer.Add( v ); 
            }
        }


        /*
         * ROOM STATUS CALLBACKS
         */

        // Called when peer declines
        public void OnPeerDeclined(IRoom room, IList<string> participantIds)
        {
            g.log("OnPeerDeclined");
        }

        // Called when peer is invited
        public void OnPeerInvitedToRoom(IRoom room, IList<string> participantIds)
        {
            g.log("OnPeerInvitedToRoom");
        }

        // Called when a peer joins the game
        public void OnPeerJoined(IRoom room, IList<string> participantIds)
        {
            g.log("OnPeerJoined");
            PlayerListChanged?.Invoke(room);
        }

        // Called when a peer leaves
        public void OnPeerLeft(IRoom room, IList<string> participantIds)
        {
            g.log("OnPeerLeft");
            PlayerListChanged?.Invoke(room);

            // PlayerLeft fires once per departed participant, after PlayerListChanged.
            foreach(string pi in participantIds)
            {
                PlayerLeft?.Invoke(pi);
            }
        }

        // Called when some peer connect
        public void OnPeersConnected(IRoom room, IList<string> participantIds)
        {
            g.log("OnPeersConnected");
            PlayerListChanged?.Invoke(room);
        }

        // Called when some peer disconnects
        public void OnPeersDisconnected(IRoom room, IList<string> participantIds)
        {
            g.log("OnPeersDisconnected");
            PlayerListChanged?.Invoke(room);
        }

        // Called when we get disconnected from the room
        public void OnDisconnectedFromRoom(IRoom room)
        {
            g.log("OnDisconnectedFromRoom");
        }

        // Called when we're still waiting for enough people to join the room ( i player invited)
        public void OnRoomAutoMatching(IRoom room)
        {
            g.log("OnRoomAutoMatching");
        }

        // called when we're in room ready, circa room creation
        public void OnRoomConnecting(IRoom room)
        {
            g.log("OnRoomConnecting");
        }

        // IGNORED CALLBACKS

        public void OnConnectedToRoom(IRoom room)
        {
            // Unlike the others in this group, it forwards PlayerListChanged.
            g.log("OnConnectedToRoom");
            PlayerListChanged?.Invoke(room);
        }
        public void OnP2PConnected(string participantId)
        {
            g.log("OnP2PConnected");
        }
        public void OnP2PDisconnected(string participantId)
        {
            g.log("OnP2PDisconnected");
        }
    }
}

/*
 * Lobby for Google Play real-time matches. Initialize creates a fresh OnlineManagerGooglePlay,
 * initializes the server and subscribes to four server events. Invites and quick games each start
 * an async chain shown by a busy indicator: PlayersInvited, then RoomCreated opening the waiting
 * room, then RoomReady. RoomReady fills the player slots and elects a master. The master picks the
 * level, sends it reliably and starts; every other player polls updateForStart in Update until
 * told to start. Listeners are removed when the game starts or the player backs out, so this
 * menu's handlers stop running after it is left.
 */
using Microsoft.Xna.Framework;

using Snippets;
using Snippets.GenericMenu3;

using Android.Gms.Games.MultiPlayer;
using Android.Gms.Games.MultiPlayer.RealTime;

namespace TordeNo.Menu {
	class MenuOnline : Snippets.GenericMenu3.GenericMenu {
		
		string errorMessage;
		bool waitingForStart;
		
		public override void Initialize() {
			
			WnbButtonWidget btn;		
			float offsetMovement = 0.05f;
			float posy = 200;
			float deltaY = 100;
			int pos = 0;
			
			g.online.onlineManager = new OnlineManagerGooglePlay();
			g.online.onlineManager.initialize();

			g.online.server.initialize();
			addListeners();
			
			widgetList.Clear();
			
			var pos0 = 240;
			btn = new ButtonWithLeadingImageWidget(MenuGfx.androidGooglePlayServices, 
				"Invite friends", "invite", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn);
			pos++;
			
			
			btn = new WnbButtonWidget("Quick Game 2P", "quick2", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn);
			pos++;

			btn = new WnbButtonWidget("Game 4 players", "quick4", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn);
			pos++;

			btn = new WnbButtonWidget("Back", "back", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn);
			pos++;
		}

		object busyIndicator = null;
		/// <summary>
		/// Public entry point for joining an invitation. The indicator shown here is dismissed by
		/// the later room events.
		/// </summary>
		public void acceptInvitation(Android.Gms.Games.MultiPlayer.IInvitation invitation) {
			g.online.server.acceptInvitation(invitation);
			busyIndicator = Tools.showBusyIndicator("Please wait", "Joining friends", null);
		}
		
		
		private void addListeners() {
			g.online.server.RoomCreated += OnRoomCreated;
			g.online.server.RoomReady += OnRoomReady;
			g.online.server.WaitingRoomResult += OnWaitingRoomResult;
			g.online.server.PlayersInvited += OnPlayersInvited;
		}
		
		private void removeListeners() {
			g.online.server.RoomCreated -= OnRoomCreated;
			g.online.server.RoomReady -= OnRoomReady;
			g.online.server.WaitingRoomResult -= OnWaitingRoomResult;
			g.online.server.PlayersInvited -= OnPlayersInvited;
		}
		
		
		/// <summary>
		/// Zero or fewer invited players means inviting failed, so the indicator is dropped.
		/// Otherwise the count is tracked and the indicator changes to "Entering room".
		/// </summary>
		private void OnPlayersInvited(int nPlayers) {
			
			if (nPlayers <= 0) {
				// unable to invite players
				Tools.dismissBusyIndicator(busyIndicator);
				busyIndicator = null;
				return;
			}
			else {
				TrackerManager.trackEvent("invite", nPlayers.ToString(), "");
				Tools.dismissBusyIndicator(busyIndicator);
				busyIndicator = Tools.showBusyIndicator("Please wait", "Entering room", null);
			}
		}
		
		
		/// <summary>
		/// Runs on both success and failure.
		/// </summary>
		private void OnWaitingRoomResult(bool success) {
			TrackerManager.update(true);
		}
		
		/// <summary>
		/// The indicator is cleared first on both outcomes. A failure shows a retry message that
		/// Draw prints at the top.
		/// </summary>
		private void OnRoomCreated(bool success) {
			Tools.dismissBusyIndicator(busyIndicator);
			busyIndicator = null;
			
			if (success) {
				TrackerManager.keepAlive("Waiting room");
				g.online.server.showWaitingRoom();
			}
			else {
				errorMessage = "Connection failed. Please retry.";
			}
		}

		/// <summary>
		/// Slot 0 is always the local player, and it takes its display name from the matching
		/// participant. Other connected participants fill slots 1, 2, ... in participant order, and
		/// disconnected ones are skipped. For example, four participants with one disconnected use
		/// slots 0, 1 and 2.
		/// </summary>
		private void OnRoomReady(IRoom room) {

			var treball = 1;
			
			g.log("room ready called");
			var me = g.online.player[0];
			var realMe = me;
			g.online.me = me;
			
			me.used = true;
			me.isMe = true;
			me.id = g.online.server.getMyID();
			
			foreach (var p in room.Participants) {
				if (p.IsConnectedToRoom) {
					if (p.ParticipantId == g.online.server.getMyID()) {
						realMe.name = p.DisplayName;
					}
					else {
						var v = g.online.player[treball++];
						
						v.used = true;
						v.isMe = false;
						v.id = p.ParticipantId;
						v.name = p.DisplayName;
					}
				}
			}

			// The master must be decided after every slot is filled, because only the master picks
			// and sends the level.
			g.online.onlineManager.decideMaster();
			
			if (g.online.me.isMaster) {
				g.log("I am master");
				var level = g.online.onlineManager.decideGame();
				// The level goes out before the master starts, so the other players'
				// updateForStart polls can pick it up.
				g.online.onlineManager.sendReliableMessage(level);
				startOnlineGame();
			} 
			else {
				g.log("I am slave");
				waitingForStart = true;
			}
		}
		
		private void startOnlineGame() {
			
			g.log("start online game");
			removeListeners();
			if (busyIndicator != null) {
				Tools.dismissBusyIndicator(busyIndicator);
				busyIndicator = null;
			}
			
			g.dorrarenAdvertManager.pauseAndHideAdverts();
			g.online.onlineGame = true;
			g.online.wifiGame = false;
			g.online.gameEnding = false;
			g.partida.dificultat = 2;
			
			// The first entry of levelList is the level played.
			var levelOnline = g.online.levelList[0];
			
			
			g.online.onlineManager.initGame();
			
			Sound.playSfx(Sound.accept);
			// Converts the 1-based level into 0-based city and level, six levels per city. For
			// example, level 14 gives city 2 and level 1.
			g.partida.nCity = (levelOnline-1) / 6;
			g.partida.nLevel = (levelOnline-1) % 6;
			g.game.loadLevel();
			g.mainFSM.initPlay();
		}
		
		public override void Update(float deltaTime) {
			
			base.Update(deltaTime);
			
			if (status == GenericMenuStatus.Stand) {
				updateControl();
			}
			
			if (waitingForStart) {
				var b = g.online.onlineManager.updateForStart();
				if (b) {
					startOnlineGame();
				}
			}
		}
		
		/// <summary>
		/// quick2 and quick4 pass 1 and 3, one less than the player counts on their buttons.
		/// </summary>
		private void updateControl() {
			string id;
			
			var b = MenuGenerator.RtUpdate(out id);
			if (b) {
				switch (id) {
					
					case "back":
						g.backPressed = true;
						break;

					case "invite":
						busyIndicator = Tools.showBusyIndicator("Please wait", "Waiting friends", null);
						Sound.playSfx(Sound.accept);
						g.online.server.invitePlayers(1, 3);
						errorMessage = null;
					break;
						
					case "quick2":
						startQuickGame(1);
						break;
						
					case "quick3":
						startQuickGame(2);
						break;

					case "quick4":
						startQuickGame(3);
						break;

				}
			}
			
			
			// Leaving the room and removing the listeners before popping the menu stops late
			// server events from reaching this menu.
			if (g.backPressed) {
				Sound.playSfx(Sound.back);
				g.online.server.leaveCurrentRoom();
				removeListeners();
				g.backPressed = false;
				g.menuManager.back();
			}
			
		}
		
		private void startQuickGame(int minPlayers) {
			
			// Leaves any current room first so the new match search starts clean.
			g.online.server.leaveCurrentRoom();
			busyIndicator = Tools.showBusyIndicator("Please wait", "Creating room", null);
			
			Sound.playSfx(Sound.accept);
			errorMessage = null;
			g.online.server.startQuickGame(minPlayers, 3);
		}
		
		public override void Draw(TordeNoTime gameTime) {
			
			MenuGenerator.RtDraw();
			
			for (var i=0; i<widgetList.Count; i++) {
				widgetList[i].Draw(g.spriteBatch);
			}
			
			if (errorMessage != null) {
				g.defaultFont.setScale(0.7f);
				g.defaultFont.print(g.spriteBatch, g.guiWidth/2, 100, errorMessage, Snippets.PrintFlags.JustifyCenter | Snippets.PrintFlags.Scale);
			}

			// Printed at the same spot as errorMessage.
			if (waitingForStart) {
				g.defaultFont.setScale(0.7f);
				g.defaultFont.print(g.spriteBatch, g.guiWidth/2, 100, "Waiting to start", Snippets.PrintFlags.JustifyCenter | Snippets.PrintFlags.Scale);
			}
		}
	}
	
}

/*
 * Results screen at the end of an online match. It starts in WaitingRecords and keeps the online
 * manager updating until no connected player has a time left strictly between 0 and 10, or until
 * 10 time units pass. It then switches to ShowingRecords, which ranks every used player each
 * frame. Drawing the local player's row records myPosition, which Update then turns into a single
 * "Final Position" label. Back closes the Wi-Fi room or leaves the online room and returns to the
 * matching lobby.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using Snippets;
using Snippets.GenericMenu3;

namespace TordeNo.Menu {
	class MenuOnlineGameEnd : Snippets.GenericMenu3.GenericMenu {

		float timeSinceStart;
		WnbButtonWidget posBtn;

		enum Status {
			WaitingRecords,
			ShowingRecords
		}
		
		Status connectionStatus;
		
		public override void Initialize() {
			
			WnbButtonWidget btn;		
			float offsetMovement = 0.05f;
			float posy = 670;
			float deltaY = 100;
			int pos = 0;
			
			timeSinceStart = 0;
			connectionStatus = Status.WaitingRecords;
			
			widgetList.Clear();
			
			var pos0 = 240;
			btn = new WnbButtonWidget("Back", "back", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn);
			pos++;

			
		}
		
		
		
		
		public override void Update(float deltaTime) {
			
			base.Update(deltaTime);
			
			updateLogic(deltaTime);
			updateControl();
			
			// myPosition is only set during Draw, so this label appears on the first Update after
			// the records have been drawn, and it is added once.
			if ((posBtn == null) && (myPosition != -1)) {
				posBtn = new WnbButtonWidget("Final Position: #"+myPosition, "", new Vector2(240, 120), 0);
				posBtn.setSize(new Vector2(320, 64));
				widgetList.Add(posBtn);
			}
		}
		
		
		
		private void updateLogic(float deltaTime) {
			
			if (connectionStatus == Status.WaitingRecords) {
				g.online.onlineManager.updateIngame();
				timeSinceStart += deltaTime;
				// Timeout so the screen does not wait forever on players whose results never
				// arrive.
				if (timeSinceStart > 10) {
					connectionStatus = Status.ShowingRecords;
				}
				
				var ok = true;
				
				foreach (var pl in g.online.player) {
					// A used, still-connected player with 0 < timeLeft < 10 keeps the screen
					// waiting; disconnected players are ignored.
					if (pl.used && !pl.disconnected && (pl.timeLeft > 0 && pl.timeLeft < 10))
						ok = false;
				}
				
				if (ok) {
					connectionStatus = Status.ShowingRecords;
				}
			}
		}
		
		private void updateControl() {
			string id;
			
			var b = MenuGenerator.RtUpdate(out id);
			if (b) {
				switch (id) {
					
					case "back":
						g.backPressed = true;
						break;
						
				}
			}
			
			if (g.backPressed) {
				Sound.playSfx(Sound.back);
				g.backPressed = false;
				
				// The Wi-Fi and online paths tear down different room objects and go back to
				// different lobby menus.
				if (g.online.wifiGame) {
					g.multiplayer.room.closeRoom();
					g.menuManager.replaceMenu(new MenuWifi());
				}
				else {
					g.online.server.leaveCurrentRoom();
					g.menuManager.replaceMenu(new MenuOnline());
				}
				// Runs on both paths after the replacement menu is queued.
				g.mainFSM.showInitialInterstitial();
			}
		}
		
		/// <summary>
		/// -1 means the local player's row has not been drawn yet; otherwise this is a 1-based
		/// rank.
		/// </summary>
		int myPosition = -1;
		
		public override void Draw(TordeNoTime kgt) {
			
			MenuGenerator.RtDraw();
			
			for (var i=0; i<widgetList.Count; i++) {
				widgetList[i].Draw(g.spriteBatch);
			}
			
			if (connectionStatus == Status.WaitingRecords) {
				g.defaultFont.setScale(0.7f);
				g.defaultFont.print(g.spriteBatch, g.guiWidth/2, 100, "Waiting records", Snippets.PrintFlags.JustifyCenter | Snippets.PrintFlags.Scale);
			}

			if (connectionStatus == Status.ShowingRecords) {
				
				List<OnlinePlayer> bx = new List<OnlinePlayer>();
				
				foreach (var pl in g.online.player) {
					if (pl.used)
						bx.Add(pl);
				}
				
				// Lower timeLeft ranks first, and ties go to the higher score. For example,
				// (timeLeft 0, score 500) ranks above (0, 300), which ranks above (5, 900).
				bx.Sort( delegate(OnlinePlayer p1, OnlinePlayer p2) { 
				        if (p1.timeLeft == p2.timeLeft)
							return(p2.score.CompareTo(p1.score));

				        return(p1.timeLeft.CompareTo(p2.timeLeft));
				    } );
				
				for (var i=0; i<bx.Count; i++) {

					renderPlayer(bx[i], i);
				}
			}
		}
		
		private void renderPlayer(OnlinePlayer pl, int pos) {
			
			const int height = 72;
			// Rows are 72 apart from y 230 and drawn 68 high, leaving a 4-pixel gap between rows.
			var rec = new Rectangle(20, 230 + pos * height, g.guiWidth - 40, height - 4);
			// Each rank lowers green by 30 and blue by 50, floored at 0: rank 0 is (0,60,255),
			// rank 1 is (0,30,205) and rank 2 is (0,0,155).
			var colorPole = new Color(0, Math.Max(0, 60 - (pos * 30)), Math.Max(0, 255 - (pos * 50)), 192); 
			var textCol = Color.White;
			
			if (pl == g.online.me) {
				// The local row flashes yellow with black text during the first 1000 ms of every
				// 2000 ms cycle.
				if (g.tordeNoTime.totalMilis % 2000 < 1000) {
					colorPole = new Color(255, 255, 0, 192);
					textCol = Color.Black;
				}
				
				myPosition = pos+1;
			}
			
			// Checked after the yellow flash, so a disconnected player with time left shows dark
			// gray even on the local row.
			if (pl.disconnected && pl.timeLeft > 0) {
				colorPole = Color.DarkGray;
			}
			
			RectangleDrawer.draw(g.spriteBatch, rec, colorPole);
			
			g.defaultFont.setDefaultColor(textCol);
			g.defaultFont.setScale(0.7f);
			g.defaultFont.withMaxWidth(320).print(g.spriteBatch, 60 - 30, rec.Y + 36, pl.name, Snippets.PrintFlags.WithoutAccents | Snippets.PrintFlags.Scale);
			g.defaultFont.print(g.spriteBatch, 60-30, rec.Y + 8, GTools.getOrdinal(pos+1), Snippets.PrintFlags.WithoutAccents | Snippets.PrintFlags.Scale);

			g.defaultFont.setScale(1.1f);
			// The score is right-aligned at x 440, with a larger font than the name and rank.
			g.defaultFont.print(g.spriteBatch, 512-72, rec.Y + 15, pl.score.ToString(), Snippets.PrintFlags.WithoutAccents | Snippets.PrintFlags.Scale | Snippets.PrintFlags.RightAlign );

		}
		
	}
	
}

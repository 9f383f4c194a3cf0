/*
 * Google Play hub menu: a sign-in/out toggle, online play, leaderboards, achievements and back.
 * Except for the sign toggle and back, each action first checks IsSignedIn and otherwise shows a
 * "Sign in required" message. Draw refreshes the sign button's label every frame, because sign-in
 * finishes asynchronously after the click. The back button and the device back key both go through
 * g.backPressed, which is handled at the end of updateControl.
 */
using Microsoft.Xna.Framework;

using Snippets;
using Snippets.GenericMenu3;

namespace TordeNo.Menu {
	class MenuGooglePlay : Snippets.GenericMenu3.GenericMenu {
		
		ButtonWithLeadingImageWidget onlinePlay;
		ButtonWithLeadingImageWidget googleSign;
		
		public override void Initialize() {
			
			WnbButtonWidget btn;		
			float offsetMovement = 0.05f;
			float posy = 180;
			float deltaY = 100;
			int pos = 0;
			
			widgetList.Clear();
			
			var pos0 = 240;
			
			var txt = getAndroidSignInText();
			// Rows sit at y = 180 + 100 * pos with an entry delay of 0.05 * pos, giving 180, 280,
			// 380 and 480 for the first four buttons.
			googleSign = new ButtonWithLeadingImageWidget(MenuGfx.androidGooglePlayServices, 
				txt, "gpSign", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(googleSign);
			pos++;
			
			
			btn = onlinePlay = new ButtonWithLeadingImageWidget(MenuGfx.androidGooglePlayServices, 
				"Play Online", "online", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn);
			pos++;

			
			var btn2 = new ButtonWithLeadingImageWidget(MenuGfx.androidLeaderboards, 
				"Learderboards", "leaderboards", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn2);
			pos++;
			
			btn2 = new ButtonWithLeadingImageWidget(MenuGfx.androidAchievements, 
				"Achievements", "achi", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn2);
			pos++;

			
			
			// Back jumps to slot 5 (y 680) and leaves slot 4 (y 580) empty.
			pos = 5;
			btn = new WnbButtonWidget("Back", "back", 
				new Vector2(pos0, posy + deltaY * pos), offsetMovement * pos);
			widgetList.Add(btn);
			pos++;
		}

		private string getAndroidSignInText() {
			var s = "Sign in";
			
			if (g.gamesServices.IsSignedIn()) {
				s = "Sign out";
			}
			
			return(s);
		}

		
		public override void Update(float deltaTime) {
			
			base.Update(deltaTime);
			
			if (status == GenericMenuStatus.Stand) {
				updateControl();
			}
		}
		
		
		private void updateControl() {
			string id;
			
			var b = MenuGenerator.RtUpdate(out id);
			if (b) {
				switch (id) {
					
					case "online":
						Sound.playSfx(Sound.accept);
						if (g.gamesServices.IsSignedIn()) {
							// Before play starts, the online lobby is pushed and the score-rush
							// mode, difficulty 2 and online flag are set.
							g.menuManager.addMenu(new MenuOnline(), false);
							g.gameMode = GameMode.ScoreRush;
							g.partida.dificultat = 2;
							g.online.onlineGame = true;
							g.mainFSM.maybeShowRateUs();
						}
						else {
							Tools.asyncMessageBox("", "Sign in required");
						}
						break;
						
					case "leaderboards":
						Sound.playSfx(Sound.accept);
						
						if (g.gamesServices.IsSignedIn()) {
							g.gamesServices.ShowLeaderboards();
						}
						else {
							Tools.asyncMessageBox("", "Sign in required");
						}
						
						break;
						
					case "achi":
						Sound.playSfx(Sound.accept);
						
						if (g.gamesServices.IsSignedIn()) {
							g.gamesServices.ShowAchievements();
						}
						else {
							Tools.asyncMessageBox("", "Sign in required");
						}
						break;
						
					case "gpSign":
						Sound.playSfx(Sound.accept);
						if (g.gamesServices.IsSignedIn()) {
							g.gamesServices.SignOut();
						} 
						else {
							// Only starts the sign-in flow; the label follows through the Draw
							// refresh once the helper reports the new state.
							g.gamesServices.SignInClicked();
						}
						break;
						
					// Only sets the flag, so the shared back handling below runs in this same
					// call.
					case "back":
						g.backPressed = true;
						break;
						
				}
			}
			
			// Also reached when the device back key set the flag, and the flag is cleared so it is
			// handled once.
			if (g.backPressed) {
				g.backPressed = false;
				Sound.playSfx(Sound.back);
				g.menuManager.back();
			}
			
		}
		
		public override void Draw(TordeNoTime gameTime) {
			
			googleSign.setText(getAndroidSignInText());
			
			MenuGenerator.RtDraw();
			
			for (var i=0; i<widgetList.Count; i++) {
				widgetList[i].Draw(g.spriteBatch);
			}
		}
	}
	
}

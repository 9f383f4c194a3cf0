/*
 * Sound options screen with SFX and music buttons plus back. getSfxText and getMusicText map the
 * settings 0 to 3 to Mute, 33%, 66% and 100%. Only back is handled in updateControl.
 */
using Microsoft.Xna.Framework;

using Snippets;
using Snippets.GenericMenu3;

namespace TordeNo.Menu
{
	class MenuOptionsGfx : Snippets.GenericMenu3.GenericMenu
	{
		WnbButtonWidget sfxBtn;
		WnbButtonWidget musicBtn;
		
		public override void Initialize() {
			
			WnbButtonWidget btn;		
			float offsetMovement = 0.05f;
			float posy = 200;
			float deltaY = 100;
			
			widgetList.Clear();
			
			var pos = 240;
			
			// The labels are computed once here, so they show the settings as they were when the
			// menu was initialized.
			sfxBtn = new WnbButtonWidget(getSfxText(), "sfx", 
				new Vector2(pos, posy + deltaY * 0), offsetMovement * 0);
			widgetList.Add(sfxBtn);
			
			
			musicBtn = new WnbButtonWidget(getMusicText(), "music", 
				new Vector2(pos, posy + deltaY * 1), offsetMovement * 1);
			widgetList.Add(musicBtn);
			
			
			btn = new WnbButtonWidget("Back", "back", 
				new Vector2(pos, posy + deltaY * 2), offsetMovement * 2);
			widgetList.Add(btn);
		}
		
		
		private string getSfxText() {
			string msg = "";
			
			// Values outside 0 to 3 leave msg empty, so a setting of 4 shows "SFX: " with nothing
			// after it.
			switch (g.cfg.soundSetting) {
				case 0: msg = "Mute"; break;
				case 1: msg = "33%"; break;
				case 2: msg = "66%"; break;
				case 3: msg = "100%"; break;
			}
			
			return("SFX: " + msg);
		}
		
		private string getMusicText() {
			string msg = "";
			
			// Same mapping as getSfxText; an out-of-range value shows "Music: " with nothing after
			// it.
			switch (g.cfg.musicSetting) {
				case 0: msg = "Mute"; break;
				case 1: msg = "33%"; break;
				case 2: msg = "66%"; break;
				case 3: msg = "100%"; break;
			}
			
			return("Music: " + msg);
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
					
					case "back":
						g.backPressed = true;
						break;
				}
			}
			
			// Handles both the back button and the device back key, and clears the flag so it is
			// acted on once.
			if (g.backPressed) {
				g.backPressed = false;
				Sound.playSfx(Sound.back);
				g.menuManager.back();
			}
		}
		
		public override void Draw(TordeNoTime gameTime) {
			
			MenuGenerator.RtDraw();
			
			for (var i=0; i<widgetList.Count; i++) {
				widgetList[i].Draw(g.spriteBatch);
			}
		}
	}
}

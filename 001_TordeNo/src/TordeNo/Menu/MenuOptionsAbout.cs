/*
 * About screen with credits and a back button. Clicks reported with the id "credits" are counted,
 * and after more than 10 the screen adds a "Delete purchases" button once and draws the debug log
 * under the widgets every frame.
 */
using Microsoft.Xna.Framework;

using Snippets;
using Snippets.GenericMenu3;

namespace TordeNo.Menu
{
	class MenuOptionsAbout : Snippets.GenericMenu3.GenericMenu
	{
		int creditClickCount = 0;
		WnbButtonWidget clearPurchasesBtn;
	    
		public override void Initialize() {
			
			WnbButtonWidget btn;		
			float offsetMovement = 0.05f;
			float posy = 200;
			float deltaY = 100;
			
			widgetList.Clear();
			
			var pos = 240;
			btn = new CreditsWidget(new Vector2(pos, 100), offsetMovement);
			widgetList.Add(btn);
			
			btn = new WnbButtonWidget("Back", "back", 
				new Vector2(pos, posy + deltaY * 4), offsetMovement);
			widgetList.Add(btn);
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
						
					case "credits":
						creditClickCount++;
						break;
					
					case "delPurch":
						Sound.playSfx(Sound.keyTap);
						// Calls __DEBUG__consumeAllPurchases on the in-app manager, with sounds
						// before and after.
						g.inAppManager.__DEBUG__consumeAllPurchases();
						Sound.playSfx(Sound.accept);
						break;
				}
			}
			
			if (g.backPressed) {
				g.backPressed = false;
				Sound.playSfx(Sound.back);
				g.menuManager.back();
			}
			
		}
		
		
		/// <summary>
		/// Prints each entry of g.logText at 75% scale, one line every 24 pixels from y 30.
		/// </summary>
		private void drawDebugLog() {
			
			g.defaultFont.setScale(0.75f);
			
			for (int i=0; i<g.logText.Count; i++) {
				g.defaultFont.print(g.spriteBatch, 30, 30 + i * 24, g.logText[i], Snippets.PrintFlags.Scale);
			}
		}
		
		public override void Draw(TordeNoTime gameTime) {
			
			MenuGenerator.RtDraw();
			
			for (var i=0; i<widgetList.Count; i++) {
				widgetList[i].Draw(g.spriteBatch);
			}
			
			if (creditClickCount > 10) {
				// The button is added during Draw, so it first responds on the next Update; the
				// null check keeps it from being added twice.
				if (clearPurchasesBtn == null) {
					clearPurchasesBtn = new WnbButtonWidget("Delete purchases", "delPurch", new Vector2(100, 700), 0);
					widgetList.Add(clearPurchasesBtn);
				}
				
				drawDebugLog();
			} 
		}
	}
}

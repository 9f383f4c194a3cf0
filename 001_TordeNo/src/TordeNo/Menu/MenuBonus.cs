/*
 * Shows a bonus widget and a claim button. When the player claims (or presses back), the bonus is
 * paid out into g.cfg.cashBonus one unit at a time, with a tick every 0.03 time units. After 25
 * units the menu hides itself. Once the base class reports it hidden, control returns to the main
 * menu.
 */
using Microsoft.Xna.Framework;

using Snippets;
using Snippets.GenericMenu3;

namespace TordeNo.Menu {
	class MenuBonus : Snippets.GenericMenu3.GenericMenu {

		enum MenuStatus {
			Showing,
			Claiming,
			Hiding
		}
		
		MenuStatus menuStatus;
		int bonusRemaining;
		float claimTimeCount;
		
		public override void Initialize() {
			
			WnbButtonWidget btn;		
			float offsetMovement = 0.05f;
			float posy = 200;
			float deltaY = 100;
			
			widgetList.Clear();
			
			var pos = 240;
			
			btn = new BonusWidget(new Vector2(pos, 100), offsetMovement);
			widgetList.Add(btn);
			
			btn = new WnbButtonWidget("Claim bonus", "claim", 
				new Vector2(pos, posy + deltaY * 4), offsetMovement);
			widgetList.Add(btn);
		}
		
		
		public override void Update(float deltaTime) {
			
			base.Update(deltaTime);
			
			if (status == GenericMenuStatus.Stand) {
				updateControl();
			}
			
			if (menuStatus == MenuStatus.Claiming) {
				
				claimTimeCount += deltaTime;
				// 30 * 0.001f is 0.03. Any time over that is dropped when the counter resets, so
				// at most one unit is paid per Update.
				if (claimTimeCount > 30 * 0.001f) {
					
					bonusRemaining--;
					g.cfg.cashBonus++;
					// Units remaining after each decrement run from 24 to 0, and the even values
					// among them play 13 gunshots over the 25 units.
					if (bonusRemaining % 2 == 0)
						Sound.playSfx(Sound.gunshot);
					
					claimTimeCount = 0;
					if (bonusRemaining <= 0) {
						this.OnDeactivated(false);
						menuStatus = MenuStatus.Hiding;
					}
				}
			}
			
			// Hiding starts in the same step that reaches zero, but the main menu only opens after
			// the hide animation reports Hidden.
			if ((menuStatus == MenuStatus.Hiding) && (getStatus() == GenericMenuStatus.Hidden)) {
				g.mainFSM.initMainMenu(true);
			}
		}
		
		
		private void updateControl() {
			string id;
			
			// Checked only while Showing, so presses during Claiming cannot restart the payout.
			if (menuStatus == MenuStatus.Showing) {
				
				var b = MenuGenerator.RtUpdate(out id);
				// Back claims as well, so the bonus is paid whichever way the player leaves.
				if (b || g.backPressed) {
					menuStatus = MenuStatus.Claiming;
					bonusRemaining = 25;
					claimTimeCount = 0;
					g.playerLog.addToLog("bonus", bonusRemaining.ToString(), null);
				}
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

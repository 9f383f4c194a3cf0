/*
 * Drives a menu's show and hide cycle from the state of its widgets. OnActivated sets the menu to
 * Starting and calls show on every widget, and OnDeactivated sets Hiding and calls hide. Each
 * Update then updates every widget. The menu moves to Stand once all widgets stand, or to Hidden
 * once all are hidden.
 */
using Snippets.GenericMenu3;
using Microsoft.Xna.Framework;
using Snippets;
using Microsoft.Xna.Framework.Graphics;
using TordeNo;
using TordeNo.Gui;

namespace Snippets.GenericMenu3
{
	abstract class GenericMenu : Snippets.GenericMenu
	{
		protected GenericMenuStatus status;
		protected float statusTime;

		protected System.Collections.Generic.List<Widget> widgetList = new System.Collections.Generic.List<Widget>();
		public abstract override void Initialize();
		public abstract override void Draw(TordeNoTime gameTime);
		public override void OnActivated(bool activatedWithBackButton)
		{
			TordeNo.TrackerManager.update(true);
			status = GenericMenuStatus.Starting;

			for (int i = 0; i < widgetList.Count; i++) {
				widgetList[i].show();
			}
		}

		public override void OnDeactivated(bool activatedWithBackButton)
		{
			status = GenericMenuStatus.Hiding;

			for (int i = 0; i < widgetList.Count; i++) {
				widgetList[i].hide();
			}
		}

		public GenericMenuStatus getStatus()
		{
			return status;
		}

		public override void Update(TordeNoTime gameTime)
		{
			Update(gameTime.secondsThisFrame);
		}

		public virtual void Update(float deltaTime)
		{
			// Both flags start true, so with an empty widgetList a Starting menu becomes Stand, or
			// a Hiding menu becomes Hidden, on its first Update.
			bool allStand = true;
			bool allHidden = true;

			for (int i = 0; i < widgetList.Count; i++) {
				// Each widget's status is read after its own Update, so a widget that finishes
				// during this frame already counts in this frame.
				widgetList[i].Update(this, deltaTime);
				if (widgetList[i].status != GenericMenuStatus.Stand) {
					allStand = false;
				}
				if (widgetList[i].status != GenericMenuStatus.Hidden) {
					allHidden = false;
				}
			}
			if (status == GenericMenuStatus.Starting) {
				if (allStand) {
					status = GenericMenuStatus.Stand;
				}
			}

			if (status == GenericMenuStatus.Hiding) {
				if (allHidden) {
					status = GenericMenuStatus.Hidden;
				}
			}

			statusTime += deltaTime;
		}
	}
}

/*
 * A menu button that slides in and out horizontally and can pulse in size. The constructor builds
 * an entering and a leaving straight movement. Update walks the active one by the time spent in
 * the current status and switches to Stand or Hidden when it ends. Draw centres the texture on
 * pos, prints the text and registers the drawn rectangle as a clickable area.
 */
using System;
using Microsoft.Xna.Framework;
using Snippets.GenericMenu3;
using Snippets;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class LevelButtonWidget : Widget
	{
		Rectangle currentRect = new Rectangle();
		public Color bgColor = Color.White;
		public Color textColor = Color.Black;
		public PrintFlags alignment = PrintFlags.Centered;
		Vector2 size = new Vector2(96, 64);
		Vector2 scaledSize;
		float btnScale = 1;

		protected float alpha;

		public Vector2 scale = Vector2.One;

		public bool locked;

		public bool tilting;
		string text = "";
		public KFont4 font;
		Texture2D tex;
		Rectangle texSrc;

		public WidgetMovement movementIn;
		public WidgetMovement movementOut;

		public override Rectangle getRect()
		{
			return currentRect;
		}

		public LevelButtonWidget(string text, string id, Vector2 defaultPos, float startTime, ButtonDirection dir = ButtonDirection.Left)
		{
			this.text = text;
			this.id = id;
			pos = defaultPos;
			selectable = true;
			font = g.defaultFont;
			tex = g.menuMiniButtonOn;


			texSrc = new Rectangle(0, 0, tex.Width, tex.Height);
			setMovementInDirection(defaultPos, dir, startTime);

			// The exit uses the opposite side of the entry offset, so the button leaves in the
			// same direction it came. With dir Left and defaultPos (400,300), it slides from
			// (1000,300) to (400,300), then out to (-200,300).
			setMovementOutDirection(defaultPos, getInverseDir(dir), startTime);



		}

		ButtonDirection getInverseDir(ButtonDirection dir)
		{
			if (dir == ButtonDirection.Left) {
				return ButtonDirection.Right;
			}
			return ButtonDirection.Left;
		}

		public void setMovementInDirection(Vector2 defaultPos, ButtonDirection dir, float startTime)
		{
			// Left flips the offset to +600, so the start lies to the right; any other direction
			// starts 600 pixels to the left. Both movements last 0.25 seconds.
			Vector2 offset = new Vector2(-600, 0);
			if (dir == ButtonDirection.Left) {
				offset.X = -offset.X;
			}
			movementIn = new WidgetMovementStraight(defaultPos + offset, defaultPos, 0.25f, startTime, Easing.Linear);
		}

		public void setMovementOutDirection(Vector2 defaultPos, ButtonDirection dir, float startTime)
		{
			Vector2 offset = new Vector2(-600, 0);
			if (dir == ButtonDirection.Left) {
				offset.X = -offset.X;
			}
			movementOut = new WidgetMovementStraight(defaultPos, defaultPos + offset, 0.25f, startTime, Easing.Linear);
		}

		public LevelButtonWidget setNoMovement()
		{
			movementIn = null;
			movementOut = null;
			return this;
		}

		public void setID(string id)
		{
			this.id = id;
		}
		public void setText(string text)
		{
			this.text = text;
		}

		public void drawButtonShape(string menuID, SpriteBatch spr, float x, float y, Color col)
		{


			var srcRect = texSrc;
			// Centres the scaled size inside the unscaled box. At btnScale 1.04 the 96x64 button
			// draws as 99x66, and x moves by 48 - 49.92 = -1.92.
			x += size.X / 2;
			x -= scaledSize.X / 2;
			y += size.Y / 2;
			y -= scaledSize.Y / 2;
			var destRect = new Rectangle((int)(x), (int)(y), (int)(scaledSize.X), (int)(scaledSize.Y));

			spr.Draw(tex, destRect, srcRect, col);


			// The hit rectangle is the drawn one, so the clickable area follows the pulse.
			currentRect = destRect;

		}

		void drawButton(string menuID, SpriteBatch batch, float x, float y, KFont4 font, Color buttonCol, Color textColor)
		{
			var srcRect = texSrc;

			if (tilting) {
				// Pulses the size by up to 4 percent, with a period of about 628 ms. When tilting
				// is off, btnScale keeps its last value, which starts at 1.
				btnScale = 1 + 0.04f * (float)Math.Sin((g.tordeNoTime.totalMilis / 100f));
			}
			scaledSize = size * btnScale;
			// pos is the button's centre; x and y become the top-left corner of the unscaled box.
			x -= (size.X) / 2;
			y -= (size.Y) / 2;

			Vector2 scale = new Vector2(1, 1);
			font.setScale(scale);

			if (locked) {
				buttonCol = Color.Red;
				textColor = Color.Pink;
			}
			drawButtonShape(menuID, batch, x, y, buttonCol);
			font.setDefaultColor(textColor);

			PrintFlags flags = PrintFlags.SourceRectangle
				| PrintFlags.UseNewlines;
			font.setDefaultColor(textColor);
			font.print(batch, x + size.X / 2, y + 16, text, flags | alignment);

			if (selectable) {
				InvisibleButton.place(id, currentRect, false);
			}
		}

		public override void Update(Snippets.GenericMenu3.GenericMenu owner, float deltaTime)
		{
			base.Update(owner, deltaTime);
			switch (status) {
				case GenericMenuStatus.Starting:
					// Alpha reaches 1 after 0.2 seconds, before the 0.25-second slide ends. With
					// no movement, the button stands on its first Update.
					alpha = Tools.clampF(timeInThisStatus / 0.2f, 0, 1);

					if (movementIn != null) {
						pos = movementIn.getPosition(timeInThisStatus);
					}

					if (movementIn == null || movementIn.movementEnded()) {
						status = GenericMenuStatus.Stand;

					}
					break;
				case GenericMenuStatus.Hiding:
					alpha = Tools.clampF(1f - timeInThisStatus / 0.2f, 0, 1);
					if (movementOut != null) {
						pos = movementOut.getPosition(timeInThisStatus);
					}

					if (movementOut == null || movementOut.movementEnded()) {
						status = GenericMenuStatus.Hidden;
					}
					break;
				case GenericMenuStatus.Stand:
					alpha = 1f;
					break;
			}

		}
		public override void Draw(SpriteBatch sb)
		{
			drawButton(id, sb, pos.X, pos.Y, font, bgColor, textColor);
			base.Draw(sb);
		}
	}
}

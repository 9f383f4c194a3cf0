/*
 * A fixed-size menu button that slides in from the left, leaves to the right and fades with its
 * status. Update moves pos along the active movement and sets alpha. Draw turns pos from centre to
 * top-left, premultiplies the colours by alpha and draws the texture. It then prints the text
 * through the overridable printButtonText and registers the drawn rectangle as a clickable area
 * under id.
 */
using Microsoft.Xna.Framework;
using Snippets.GenericMenu3;
using Snippets;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class WnbButtonWidget : Widget
	{
		Rectangle currentRect = new Rectangle();
		public Color bgColor = Color.White;
		public Color textColor = Color.Black;
		public PrintFlags alignment = PrintFlags.Centered;
		protected Vector2 size = new Vector2(256, 64);
		public bool locked = false;
		protected float alpha = 1;

		public Vector2 scale = Vector2.One;

		protected string text = "";
		public KFont4 font;
		Texture2D tex;
		Rectangle texSrc;

		protected WidgetMovement movementIn;
		protected WidgetMovement movementOut;

		public override Rectangle getRect()
		{
			return currentRect;
		}

		public WnbButtonWidget(string text, string id, Vector2 defaultPos, float startTime)
		{
			this.text = text;
			this.id = id;
			pos = defaultPos;
			selectable = true;
			font = g.defaultFont;
			tex = g.menuButton;
			texSrc = new Rectangle(0, 0, tex.Width, tex.Height);
			// Entry starts 500 pixels to the left and eases out; exit runs 500 pixels to the right
			// at constant speed. Both last 0.25 seconds.
			movementIn = new WidgetMovementStraight(defaultPos + new Vector2(-500, 0), defaultPos, 0.25f, startTime, Easing.CircEaseOut);
			movementOut = new WidgetMovementStraight(defaultPos, defaultPos + new Vector2(500, 0), 0.25f, startTime, Easing.Linear);
		}

		public WnbButtonWidget setNoMovement()
		{
			movementIn = null;
			movementOut = null;
			return this;
		}

		/// <summary>
		/// Returns this for chaining. size sets the drawn and clickable rectangle and also the text
		/// wrap width.
		/// </summary>
		public WnbButtonWidget setSize(Vector2 sz)
		{
			size = sz;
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
			var destRect = new Rectangle((int)(x), (int)(y), (int)(size.X), (int)(size.Y));
			spr.Draw(tex, destRect, srcRect, col);
			currentRect = destRect;
		}

		Color applyAlphaToColor(Color buttonCol, float alpha)
		{
			buttonCol.R = (byte)(alpha * buttonCol.R);
			buttonCol.G = (byte)(alpha * buttonCol.G);
			buttonCol.B = (byte)(alpha * buttonCol.B);
			// Scales RGB by alpha and replaces A with alpha, giving premultiplied colour. White at
			// alpha 0.5 becomes (127,127,127,127), as the byte cast drops the .5.
			buttonCol.A = (byte)(alpha * 255);
			return buttonCol;
		}

		void drawButton(string menuID, SpriteBatch batch, float x, float y, KFont4 font, Color buttonCol, Color textColor)
		{
			var srcRect = texSrc;

			x -= (size.X) / 2;
			y -= (size.Y) / 2;

			Vector2 scale = new Vector2(1, 1);
			font.setScale(scale);

			// Locked colours replace the given ones before the alpha step, so a locked button
			// still fades.
			if (locked) {
				buttonCol = Color.Red;
				textColor = Color.Pink;
			}

			buttonCol = applyAlphaToColor(buttonCol, alpha);
			textColor = applyAlphaToColor(textColor, alpha);

			// Draw button shape
			drawButtonShape(menuID, batch, x, y, buttonCol);
			font.setDefaultColor(textColor);

			// Print the button text
			printButtonText(batch, x, y);

			// Select it
			if (selectable) {
				InvisibleButton.place(id, currentRect, false);
			}
		}

		protected virtual void printButtonText(SpriteBatch batch, float x, float y)
		{
			PrintFlags flags = PrintFlags.SourceRectangle | PrintFlags.UseNewlines;
			// Wraps at 40 pixels less than the width, which is 216 for the default 256. Prints 16
			// pixels below the top, centred on the box with the default alignment.
			font.withMaxWidth(size.X - 40).print(batch, x + size.X / 2, y + 16, text, flags | alignment);
		}

		public override void Update(Snippets.GenericMenu3.GenericMenu owner, float deltaTime)
		{
			base.Update(owner, deltaTime);

			switch (status) {
				case GenericMenuStatus.Starting:

					if (movementIn != null) {
						pos = movementIn.getPosition(timeInThisStatus);
					}

					// Alpha is 1 after 0.2 seconds, so the button is already opaque when the
					// 0.25-second slide ends.
					alpha = Tools.clampF(timeInThisStatus / 0.2f, 0, 1);

					if (movementIn == null || movementIn.movementEnded()) {
						status = GenericMenuStatus.Stand;
					}
					break;
				case GenericMenuStatus.Hiding:
					if (movementOut != null) {
						pos = movementOut.getPosition(timeInThisStatus);
					}


					alpha = Tools.clampF(1f - timeInThisStatus / 0.2f, 0, 1);


					if (movementOut == null || movementOut.movementEnded()) {
						status = GenericMenuStatus.Hidden;
					}
					break;
				case GenericMenuStatus.Stand:
					alpha = 1;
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

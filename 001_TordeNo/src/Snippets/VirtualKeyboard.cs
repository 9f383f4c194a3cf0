/*
 * Builds a four-row on-screen keyboard, draws it and turns taps and physical key presses into
 * calls to keyboardCallback. initialize must run before update and draw, because it fills the key
 * list and reads the key state once. Key rectangles are worked out from the half-key grid each
 * time they are needed, so changing keyWidth, keyHeight or keyboardStartY moves the drawing and
 * the hit testing together.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using TordeNo;

namespace Snippets
{
	//! An on-screen keyboard: rows of keys (x, y and width in half-key units) that answer taps and the real keyboard.
	static class VirtualKeyboard
	{
		public static Color backColor = new Color(0, 0, 0, 192);
		public static int keyWidth = 39;
		public static int keyHeight = 49;
		public static int keyboardStartY = 270;
		public static Action<KeyboardKey> keyboardCallback;

		const int RowUnits = 20, Rows = 4;
		static readonly Color keyColor = new Color(64, 64, 64, 224);
		static List<KeyboardKey> keys = new List<KeyboardKey>();
		static Keyb keyb = new Keyb();

		public static void initialize()
		{
			keys.Clear();
			addRow("1234567890", 0);
			addRow("QWERTYUIOP", 1);
			addRow("ASDFGHJKL", 2);
			// DEL ends row 2: the nine letters take units 0 to 17, so x = 18 with width 2 fills
			// the row to 20.
			keys.Add(new KeyboardKey(18, 2, 2, "DEL", "bs"));
			addRow("ZXCVBNM", 3);
			// In row 3 the seven letters take units 0 to 13, the space bar 14 to 16 and OK 17 to
			// 19. The special keys are told apart by their text, "bs" and "rt", which findKey
			// matches.
			keys.Add(new KeyboardKey(14, 3, 3, " ", null));
			keys.Add(new KeyboardKey(17, 3, 3, "OK", "rt"));
			// keys held while the keyboard opens are not typed
			keyb.update();
			keyb.update();
		}

		static void addRow(string chars, int y)
		{
			for (int i = 0; i < chars.Length; i++)
				keys.Add(new KeyboardKey(i * 2, y, 2, chars.Substring(i, 1), null));
		}

		static Rectangle getKeyRect(KeyboardKey key)
		{
			// Centres the 20-unit rows: with keyWidth 39 they are 780 wide, so on a GUI 800 wide
			// x0 is 10.
			int x0 = (g.guiWidth - RowUnits * keyWidth) / 2;
			return new Rectangle(x0 + key.x * keyWidth, keyboardStartY + key.y * keyHeight, key.w * keyWidth, keyHeight);
		}

		//! Sends keyboardCallback each key tapped on screen or typed on the real keyboard this frame.
		public static void update()
		{
			foreach (GestureSample gesture in GestureManager.gestureList)
			{
				if (gesture.GestureType != GestureType.Tap)
					continue;
				// The first key whose rectangle holds the tap wins; a tap outside every key is
				// ignored.
				KeyboardKey key = keys.Find(k => getKeyRect(k).Contains(gesture.Position));
				if (key != null)
					press(key);
			}

			keyb.update();
			foreach (Keys k in keyb.getPressedKeys())
			{
				if (!keyb.isKeyPressed(k))
					continue;
				KeyboardKey key = findKey(k);
				if (key != null)
					press(key);
			}
		}

		static KeyboardKey findKey(Keys k)
		{
			// Letter keys match by name; for example, Keys.Q gives "Q".
			if (k >= Keys.A && k <= Keys.Z)
				return keys.Find(key => key.ch == k.ToString());
			// The main-row digit and the keypad digit reach the same key; for example, D7 and
			// NumPad7 both give "7".
			if (k >= Keys.D0 && k <= Keys.D9)
				return keys.Find(key => key.ch == ((int)(k - Keys.D0)).ToString());
			if (k >= Keys.NumPad0 && k <= Keys.NumPad9)
				return keys.Find(key => key.ch == ((int)(k - Keys.NumPad0)).ToString());
			if (k == Keys.Space)
				return keys.Find(key => key.ch == " ");
			if (k == Keys.Back)
				return keys.Find(key => key.text == "bs");
			if (k == Keys.Enter)
				return keys.Find(key => key.text == "rt");
			return null;
		}

		static void press(KeyboardKey key)
		{
			if (keyboardCallback != null)
				keyboardCallback(key);
		}

		public static void draw()
		{
			// A depth of -1 is clamped to 0 by RectangleDrawer. The background is Rows key heights
			// tall, 4 x 49 = 196 pixels, starting at keyboardStartY.
			RectangleDrawer.draw(g.spriteBatch, new Rectangle(0, keyboardStartY, g.guiWidth, Rows * keyHeight), backColor, -1f);
			foreach (KeyboardKey key in keys)
			{
				Rectangle r = getKeyRect(key);
				// Shrinking by 2 on every side leaves a 4-pixel gap between neighbouring keys.
				r.Inflate(-2, -2);
				RectangleDrawer.draw(g.spriteBatch, r, keyColor, -1f);
				// Subtracting half the font height centres the label vertically on the key.
				g.menuFont.print(g.spriteBatch, r.Center.X, r.Center.Y - g.menuFont.getFontHeight() / 2, key.ch, PrintFlags.Centered);
			}
		}
	}
}

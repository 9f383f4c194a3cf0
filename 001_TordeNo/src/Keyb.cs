/*
 * Keeps the previous and current keyboard snapshots. update must run once per frame, shifting
 * current into previous, so that isKeyPressed and isKeyReleased detect the single frame in which a
 * key changed state. It also latches a flag the first time certain keys are held.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Snippets {
	public class Keyb {
		Microsoft.Xna.Framework.Input.KeyboardState lastKeyboardState;
		Microsoft.Xna.Framework.Input.KeyboardState currentKeyboardState;
		bool _hasKeybBeenUsed;
		public Keyb() {
			lastKeyboardState = Microsoft.Xna.Framework.Input.Keyboard.GetState();
			currentKeyboardState = Microsoft.Xna.Framework.Input.Keyboard.GetState();
		}
		public bool hasKeybBeenUsed() {
			return _hasKeybBeenUsed;
		}
		public void update() {
			lastKeyboardState = currentKeyboardState;
			currentKeyboardState = Microsoft.Xna.Framework.Input.Keyboard.GetState();
			if (!_hasKeybBeenUsed) {
				var pressedKeys = currentKeyboardState.GetPressedKeys();
				foreach (Microsoft.Xna.Framework.Input.Keys k in pressedKeys) {
					// Only keys whose numeric value is below 123 set the flag. Once set, it stays
					// true and the scan is skipped.
					if ((int)k < 123) {
						_hasKeybBeenUsed = true;
					}
				}
			}
		}

		public bool isKeyDown(Microsoft.Xna.Framework.Input.Keys key) {
			return currentKeyboardState.IsKeyDown(key);
		}
		public bool isKeyPressed(Microsoft.Xna.Framework.Input.Keys key) {
			if (!currentKeyboardState.IsKeyDown(key)) return false;
			if (!lastKeyboardState.IsKeyDown(key)) return true;
			return false;
		}
		public bool isKeyReleased(Microsoft.Xna.Framework.Input.Keys key) {
			if (currentKeyboardState.IsKeyDown(key)) return false;
			if (lastKeyboardState.IsKeyDown(key)) return true;
			return false;
		}
		public Microsoft.Xna.Framework.Input.Keys[] getPressedKeys() {
			return currentKeyboardState.GetPressedKeys();			
		}
	}
}

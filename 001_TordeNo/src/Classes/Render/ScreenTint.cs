/*
 * Draws at most one full-screen coloured overlay per frame to show game state. The if-chain sets
 * the priority: level-exit fade, then damage or death red, then in-game menu, then pickup flash,
 * then invulnerability blink. Only the first matching case tints the screen. Several cases also
 * advance their own timers here, so each extra call in a frame speeds those timers up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Snippets;

namespace TordeNo
{
	public static class ScreenTint 
	{
		public static void processScreenTint(TordeNoTime kgt)
		{
			Color col = new Color(0,0,0,0);
			
			if (g.partida.exitingLevel)
			{
				// Frame time is truncated to whole milliseconds first: at 16.7 ms the value drops
				// by 1.6.
				g.fadeoutValue -= (int)(kgt.secondsThisFrame*1000)*0.1f;
				int val = 255-(int)g.fadeoutValue;
				if (val > 255)
					val = 255;
				col = new Color(0,0,64,val);
			}
			else if (g.partida.redScreenTint > 0 || g.player.hp <= 0)
			{
				// Red alpha follows redScreenTint but is capped at 192 so the scene stays visible.
				int val = (int)g.partida.redScreenTint;
				if (val > 192)
					val = 192;
				col = new Color(255,0,0,val);
				if (g.player.hp <= 0)
				{
					// While dead, the red rises toward 128 at 64 per second and the camera sinks
					// toward height 0.2; while alive, the tint decays at 256 per second.
					if (g.partida.redScreenTint < 128)
						g.partida.redScreenTint += kgt.secondsThisFrame*64;
					if (g.gameCamera.height > 0.2f)
						g.gameCamera.height -= 0.08f*kgt.secondsThisFrame;
				}
				else
					g.partida.redScreenTint -= kgt.secondsThisFrame*256;
			}
			else if (g.partida.ingameMenu != IngameMenuType.None)
			{
				col = new Color(8,0,96,192);
			}
			else if (g.pickScreenTint > 0)
			{
				// pickScreenTint counts down in seconds, and the alpha, at most 64, follows its
				// share of 0.2 seconds.
				float amount = Tools.lerpWithSaturation(0, 64, g.pickScreenTint/0.2f);
				col = new Color(255,255,255,(int)amount);
				g.pickScreenTint-=kgt.secondsThisFrame;
			}
			else if (g.partida.invulnerableTime > 0)
			{
				int time = 500;
				if (g.partida.invulnerableTime < 2000)
					time = 150;
				// The tint is hidden in the first half of each period. With 2600 left, 2600 % 500
				// = 100 < 250, so there is no tint; 2400 gives 400, so green shows. Below 2000 the
				// period shortens to 150.
				if ((g.partida.invulnerableTime % time) < (time/2))
					return;
				col = new Color(0,128,0,128);
			}
			else
				return;
			// Covers the whole GUI area with the chosen colour.
			RectangleDrawer.draw(g.spriteBatch, new Rectangle(0,0,g.guiWidth,g.guiHeight), col,-1);
		}
	}
}

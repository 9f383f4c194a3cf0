/*
 * Produces a first-person view that follows the player. update first places the eye at the
 * player's position raised by a height that sways with walking speed, then aims the target from
 * that eye along the player's direction. getMatrix builds a look-at matrix from that pair and
 * tilts it about the X axis by the forwardInclination of the global game camera.
 */
using System;
using Snippets;
using Microsoft.Xna.Framework;

namespace TordeNo
{
	class GameCamera
	{
		//currentPos is calculated at every frame
		public Vector3 currentPos;
		//currentTarget is calculated at every frame
		public Vector3 currentTarget;

		public float height = 0.5f;
		public float forwardInclination = 0;

		/// <summary>
		/// The smoothed sway offset, carried between frames so the bobbing eases in and out instead
		/// of jumping.
		/// </summary>
		float lastSwayHeight;

		//-------------------------------------------------------------------
		public void init ()
		{
			initTargets ();
			height = 0.5f;
			lastSwayHeight = 0;
		}
		
		//-------------------------------------------------------------------
		public void initTargets ()
		{
		}
		
		//-------------------------------------------------------------------
		float calculateSwayHeight ()
		{
			if (g.player == null)
				return 0.5f;
				
			// While an in-game menu is open, the base height is returned and the sway state is
			// left untouched, so bobbing resumes from its old value afterwards.
			if (g.partida.ingameMenu != IngameMenuType.None)
				return height;
				
			float targetSway = 0;
			
			float speed = g.player.deltaPosition.Length ();
			// Clamping the per-frame movement to 0.03 caps the bob amplitude at 0.03 units; the
			// sine of totalMilis * 0.005 repeats about every 1257 ms.
			if (speed > 0.03f)
				speed = 0.03f;
			targetSway = (float)(speed * Math.Sin (g.tordeNoTime.totalMilis * 0.005f));

			// Each call closes 20 percent of the gap to the target, e.g. from 0 toward 0.03 it
			// moves to 0.006, then to 0.0108.
			lastSwayHeight += (targetSway - lastSwayHeight) * 0.2f;

			return height + lastSwayHeight;
		}

		//-------------------------------------------------------------------
		void calculaPos ()
		{
			float swayHeight = calculateSwayHeight ();
			
			currentPos = g.player.position.asVector3 () + new Vector3 (0, swayHeight, 0);
		}
		
		//-------------------------------------------------------------------
		void calculaTarget ()
		{
			currentTarget = currentPos + g.player.direction.asVector3 ();
		}
		//-------------------------------------------------------------------
		bool moveToTarget (ref float curr, ref float tgt, float delta)
		{
			return true;
		}
		//-------------------------------------------------------------------
		public void update ()
		{
			// The position must come first because calculaTarget builds the target from
			// currentPos.
			calculaPos ();
			calculaTarget ();
		}
		//-------------------------------------------------------------------
		public Matrix getMatrix ()
		{
			return Matrix.CreateLookAt (currentPos, currentTarget, Vector3.Up) *
		Matrix.CreateFromAxisAngle (Vector3.Right, g.gameCamera.forwardInclination);
		}
	}
}

/*
 * Produces a view matrix for a free camera: update rebuilds the eye position and the look-at
 * target as fixed base points plus offsets along the world axes, and getMatrix turns the latest
 * pair into a look-at matrix with world up.
 */
using Snippets;
using Microsoft.Xna.Framework;

namespace TordeNo
{
	class DebugCamera
	{
		//currentPos is calculated at every frame
		public Vector3 currentPos;
		//currentTarget is calculated at every frame
		public Vector3 currentTarget;

		float upDownCamera, leftRightCamera, frontBackCamera;
		float upDownTgt, leftRightTgt, frontBackTgt;

		//-------------------------------------------------------------------
		public void init ()
		{
			initTargets ();
		}
		
		//-------------------------------------------------------------------
		public void initTargets ()
		{
		}
		
		//-------------------------------------------------------------------
		void calculaPos ()
		{
			// With an identity matrix, m.Up, m.Right and m.Forward are world +Y, +X and -Z, so the
			// offsets move the eye along plain world axes from (5, 0, 0).
			Vector3 camerapos = new Vector3 (5.0f, 0.0f, 0.0f);
			
			Matrix m = Matrix.Identity;
			currentPos = camerapos;
			currentPos += upDownCamera * m.Up;
			currentPos += leftRightCamera * m.Right;
			currentPos += frontBackCamera * m.Forward;
		}
		
		//-------------------------------------------------------------------
		void calculaTarget ()
		{
			Matrix m = Matrix.Identity;
			// The target is the world origin plus its own three axis offsets.
			currentTarget = new Vector3 (0.0f, 0.0f, 0.0f);
			currentTarget += upDownTgt * m.Up;
			currentTarget += leftRightTgt * m.Right;
			currentTarget += frontBackTgt * m.Forward;
		}

		//-------------------------------------------------------------------
		bool moveToTarget (ref float curr, ref float tgt, float delta)
		{
			return true;
		}

		//-------------------------------------------------------------------
		public void update ()
		{
			// Target and position are computed independently, so their order here does not matter.
			calculaTarget ();
			calculaPos ();
		}

		//-------------------------------------------------------------------
		public Matrix getMatrix ()
		{
			// getMatrix uses whatever update last stored, so update must run before it in a frame.
			return Matrix.CreateLookAt (currentPos, currentTarget, Vector3.Up);
		}
	}
}

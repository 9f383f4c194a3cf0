/*
 * Holds the tracked state of one touch; IsFirstTouch is true only while the game clock still
 * equals the time that touch began.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
	class TouchInfo
	{
		public int id;
		public int lastTimeTracked;
		public Vector2 initialPosition;
		public int initialTime;
		public Vector2 basePosition;
		public Vector2 currentPosition;
		public int iUserData;
		public TouchType touchType;


		public bool IsFirstTouch ()
		{
			return initialTime == g.tordeNoTime.totalMilis;
		}
	}
}

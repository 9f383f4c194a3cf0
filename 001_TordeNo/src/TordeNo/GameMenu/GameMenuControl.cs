using TordeNo;
using Microsoft.Xna.Framework.Input;
using TordeNo.Gui;
using Microsoft.Xna.Framework;
using Snippets;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo.GameMenu
{
	class GameMenuControl
	{
		/*
		 * how long a direction needs to be held in order to be activated

		 */
		float[] directionHoldTime = new float[4];

		public GameMenuControl()
		{
		}

		/// <summary>
		/// Called with the elapsed time but does no work and never touches directionHoldTime.
		/// </summary>
		public void update(float deltaTime)
		{
		}
	}
}

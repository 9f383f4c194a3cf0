/*
 * Combines any number of pads into one IGamePad: update advances every child, and each query
 * merges answers from the connected children only. A list passed to setControllers waits until the
 * next update call, so until then every query keeps reading the previous list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Snippets.GamePads
{
	public class MultipleControlledGamePad : IGamePad
	{
		/// <summary>
		/// Pending list, null when no change is queued; the list reference itself is kept, so later
		/// edits by the caller reach the active list.
		/// </summary>
		List<IGamePad> updatedGamePadList;

		List<IGamePad> gamePadList = new List<IGamePad>();

		public MultipleControlledGamePad()
		{

		}

		public void update(float deltaTime)
		{
			if(updatedGamePadList != null)
			{
				gamePadList = updatedGamePadList;
				updatedGamePadList = null;
			}

			for(int a = 0; a < gamePadList.Count; ++a)
			{				
				gamePadList[a].update(deltaTime);
			}
		}

		public PadType getPadType()
		{
			return PadType.MultipleController;
		}

		public bool isConnected()
		{
			for (int a = 0; a < gamePadList.Count; ++a)
			{				
				if(gamePadList[a].isConnected())
					return true;
			}

			return false;
		}

		public void setControllers(List<IGamePad> controllerList)
		{
			updatedGamePadList = controllerList;
		}

		Vector2 computeCollectiveThumbstick(PadThumbstick thumbstick)
		{
			Vector2 total = Vector2.Zero;

			for (int a = 0; a < gamePadList.Count; ++a)
			{			
				if(gamePadList[a].isConnected())
					total += gamePadList[a].getThumbsticks(thumbstick);
			}

			// Example: two connected pads at (0.8, 0) and (0.5, 0) add up to (1.3, 0), which is
			// then handed to Tools.clamp with bounds of -1 and 1 on both axes.
			return Tools.clamp(total, new Vector2(-1), new Vector2(1));
		}

		public Vector2 getThumbsticks(PadThumbstick thumbstick)
		{
			switch(thumbstick)
			{
				case PadThumbstick.Left:
					return computeCollectiveThumbstick(thumbstick);

				case PadThumbstick.Right:
					return computeCollectiveThumbstick(thumbstick);	
				
				default:
					return Vector2.Zero;		
			}
		}
		/// <summary>
		/// True if any connected child reports the key; an empty list or no connected children
		/// gives false.
		/// </summary>
		public bool buttonDown(PadKey key)
		{		
			bool retVal = false;
			for (int a = 0; a < gamePadList.Count; ++a)
			{				
				if (gamePadList[a].isConnected())
					retVal |= gamePadList[a].buttonDown(key);
			}

			return retVal;
		}
		public bool buttonJustPressed(PadKey key)
		{	
			bool retVal = false;
			for (int a = 0; a < gamePadList.Count; ++a)
			{
				if (gamePadList[a].isConnected())
					retVal |= gamePadList[a].buttonJustPressed(key);
			}

			return retVal;
		}
		public bool buttonJustReleased(PadKey key)
		{
			bool retVal = false;
			for (int a = 0; a < gamePadList.Count; ++a)
			{
				if (gamePadList[a].isConnected())
					retVal |= gamePadList[a].buttonJustReleased(key);
			}

			return retVal;
		}
	}
}

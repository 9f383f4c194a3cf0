using Microsoft.Xna.Framework;

namespace Snippets
{
	//! The game's one GUI <-> screen coordinate conversion (the class is in PlatformThreadTools.cs).
	public static class CoordConv
	{
		static CoordConvInst instance = new CoordConvInst();

		//! The GUI, guiWidth x guiHeight, is shown stretched over screenRect.
		public static void setGUITransformationParameters(int guiWidth, int guiHeight, Rectangle screenRect)
		{
			instance.setGUITransformationParameters(guiWidth, guiHeight, screenRect);
		}

		public static Vector2 screenToGUI(Vector2 screenPos)
		{
			return instance.screenToGUI(screenPos);
		}

		public static Vector3 getSpriteBatchScale()
		{
			return instance.getSpriteBatchScale();
		}
	}
}

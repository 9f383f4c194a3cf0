/*
 * Vibration interface whose three methods, enable, add and update, have empty bodies.
 */
namespace Snippets
{
	static class VibrationManager
	{
		public static void enableVibration(bool _enabled)
		{}

		public static void addVibration(int milis, float initialStrength, float _attenuation)
		{}
		
		public static void update(TordeNoTime kgt)
		{}
	}
}

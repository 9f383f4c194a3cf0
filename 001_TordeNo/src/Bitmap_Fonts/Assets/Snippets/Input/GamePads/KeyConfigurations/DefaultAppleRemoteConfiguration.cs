/*
 * Supplies the default Apple Remote settings: no flipped pad or buttons, a Y-axis direction
 * preference, and dead, movement and sliding zones built from 128, 512 and 580.
 */
using Microsoft.Xna.Framework;

namespace Snippets.GamePads
{
	internal struct AppleRemoteConfiguration
	{
		public Vector2 deadZone;
		public Vector2 movementZone;
		public Vector2 slidingZone;

		public AppleRemoteConfiguration(float deadZoneValue, float movementZoneValue, float slidingZoneValue)
		{
			// Each scalar fills both components, so the X and Y limits of each zone are equal.
			deadZone = new Vector2(deadZoneValue);
			movementZone = new Vector2(movementZoneValue);
			slidingZone = new Vector2(slidingZoneValue);
		}
	}

	/// <summary>
	/// Default apple remote configuration IAppleRemoteConfiguration.
	/// </summary>
	internal class DefaultAppleRemoteConfiguration : IAppleRemoteConfiguration
	{
		/// <summary>
		/// getConfiguration returns this struct by value, so callers get a copy.
		/// </summary>
		private AppleRemoteConfiguration cfg = new AppleRemoteConfiguration(128, 512, 580);

		public bool FlippedPad()
		{
			return false;
		}

		public bool FlippedButtons()
		{
			return false;
		}

		public AppleRemoteDirectionConfiguration getDirectionConfiguration()
		{
			return AppleRemoteDirectionConfiguration.YAxisPreference;
		}

		public AppleRemoteConfiguration getConfiguration()
		{
			return cfg;
		}
	}
}

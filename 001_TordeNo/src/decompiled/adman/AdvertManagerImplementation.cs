/*
 * Contract for one advert provider. The rotating manager calls setOwner at registration, passes
 * configuration sections by ID, and then calls start, per-frame update and draw, and stop. A false
 * result from update hands over to the next provider.
 */
using Microsoft.Xna.Framework;

namespace Snippets
{
	internal abstract class AdvertManagerImplementation3
	{
		protected AdvertManager3Base owner;

		public void setOwner(AdvertManager3Base _owner)
		{
			owner = _owner;
		}

		public abstract string getManagerID();

		public virtual void initializeAdvertSpace()
		{
		}

		public abstract void setConfiguration(string key, string configuration);

		public abstract bool update();

		public abstract void draw();

		public abstract void startServingAds(Rectangle rect);

		public abstract void stopServingAds();

		public virtual void pauseManager(bool pause)
		{
		}
	}
}

/*
 * Carries the ID of the advert provider the rotating manager has just started.
 */
using System;

namespace Snippets
{
	public class AdvertProviderChangedEventArgs : EventArgs
	{
		public string providerID { get; set; }

		public AdvertProviderChangedEventArgs(string newProviderID)
		{
			providerID = newProviderID;
		}
	}
}

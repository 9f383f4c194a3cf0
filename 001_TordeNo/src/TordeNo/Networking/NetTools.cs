/*
 * Takes the answers NetThread has collected and applies them on the calling thread. Only the hello
 * answer is acted on; any other answer is taken off the queue and dropped.
 */
using Snippets;

namespace TordeNo.Networking
{
	public static class NetTools
	{
		//! Applies the server's answers on the game's thread.
		public static void processInmenuMessages()
		{
			string tag;
			KMLTree tree;
			while (NetThread.getAnswer(out tag, out tree))
			{
				if (tag == NetSend.HelloTag)
					processHello(tree);
			}
		}

		static void processHello(KMLTree tree)
		{
			int onlineID = tree.getInt("onlineID", -1);
			// A value of 0 or below, including the -1 default for a missing field, leaves the
			// stored id as it was.
			if (onlineID > 0)
				g.cfg.onlineID = onlineID;

			string country = tree.getString("country", "");
			if (country != "")
				g.cfg.country = country;

			ServerTime.updateTimeIfNeeded(tree.getString("time", ""));

			g.cfg.wifiAllowed = tree.getBool("wifi", g.cfg.wifiAllowed);
			g.cfg.allowInApp_appLevel = tree.getBool("iap", g.cfg.allowInApp_appLevel);

			// The advert manager is told only when setAdvertString returns true and the manager
			// exists.
			if (g.cfg.adCfg.setAdvertString(tree.getString("ad", null)) && g.dorrarenAdvertManager != null)
				g.dorrarenAdvertManager.setAdvertConfiguration(g.cfg.adCfg.getAdvertString());
			if (g.cfg.intAdCfg.setAdvertString(tree.getString("intAd", null)) && g.intAdManager != null)
				g.intAdManager.setAdvertConfiguration(g.cfg.intAdCfg.getAdvertString());
		}
	}
}

/*
 * Builds each message as KMLWriter properties and hands it to NetThread with a server page and a
 * tag. Messages flagged NetFlags.IsImportant are still queued when NetThread's queue is full and
 * can be saved across runs. Those sent with 0 are dropped once 500 messages are waiting. An answer
 * comes back under its message's tag, which NetTools checks for HelloTag.
 */
using Snippets;

namespace TordeNo.Networking
{
	//! The messages that the game sends to its server.
	public static class NetSend
	{
		/// <summary>
		/// NetTools.processInmenuMessages compares each answer's tag with this one to run
		/// processHello.
		/// </summary>
		public const string HelloTag = "HELLO";

		/// <summary>
		/// A single instance, read for the game id, version, platform, OS and session fields.
		/// </summary>
		static readonly _TordeNoData gameData = new _TordeNoData();

		//! Who is playing what: answered with the online id, country, server time and advert configuration.
		public static void hello()
		{
			KMLWriter kml = new KMLWriter();
			kml.writeProperty("gid", gameData.gameId);
			kml.writeProperty("gv", gameData.gameVersion);
			kml.writeProperty("ver", gameData.gameExtendedVersion);
			kml.writeProperty("pl", gameData.platformName);
			kml.writeProperty("os", gameData.osVersion);
			kml.writeProperty("ses", gameData.sessions);
			kml.writeProperty("uid", g.cfg.anonymousUserId);
			kml.writeProperty("oid", g.cfg.onlineID);
			kml.writeProperty("n", g.cfg.playerName);
			kml.writeProperty("c", g.cfg.selectedCountry);
			// Sent with flags 0, so it is dropped when the queue already holds 500 messages.
			NetThread.addMessageToRequestQueue("hello.php", HelloTag, kml, 0);
		}

		public static void sendProgress()
		{
			float stars, maxStars;
			// computeGameScore fills stars and maxStars, which go out alongside the kill, rescue
			// and coin counters.
			g.progress.computeGameScore(out stars, out maxStars);
			KMLWriter kml = new KMLWriter();
			kml.writeProperty("st", stars);
			kml.writeProperty("mst", maxStars);
			kml.writeProperty("mlr", g.cfg.maxLevelReached);
			kml.writeProperty("zk", g.progress.zombiesKilled);
			kml.writeProperty("mk", g.progress.mummiesKilled);
			kml.writeProperty("tk", g.progress.troopersKilled);
			kml.writeProperty("hr", g.progress.hostagesRescued);
			kml.writeProperty("coins", g.progress.pickedCoins);
			kml.writeProperty("cb", g.cfg.cashBought);
			NetThread.addMessageToRequestQueue("progress.php", "PROGRESS", kml, NetFlags.IsImportant);
		}

		public static void debugLog(int level, string msg, string tag = "DEBUG_LOG")
		{
			KMLWriter kml = new KMLWriter();
			// CrashReportHelper passes -1 as the level.
			kml.writeProperty("lv", level);
			kml.writeProperty("t", ServerTime.getServerTimeAsSQLString());
			kml.writeProperty("ver", gameData.gameExtendedVersion);
			kml.writeProperty("msg", msg);
			NetThread.addMessageToRequestQueue("log.php", tag, kml, 0);
		}

		public static void logCrash(string msg)
		{
			KMLWriter kml = new KMLWriter();
			kml.writeProperty("t", ServerTime.getServerTimeAsSQLString());
			kml.writeProperty("ver", gameData.gameExtendedVersion);
			kml.writeProperty("msg", msg);
			// Marked important so a crash log waits out an unreachable server and can be kept by
			// saveImportantMessages for the next run.
			NetThread.addMessageToRequestQueue("log.php", "CRASH", kml, NetFlags.IsImportant);
		}

		//! The flag shown beside the player's name online ("" for none).
		public static void setOnlineFlag(string country)
		{
			KMLWriter kml = new KMLWriter();
			kml.writeProperty("c", country);
			NetThread.addMessageToRequestQueue("player.php", "FLAG", kml, NetFlags.IsImportant);
		}

		public static void setOnlinePlayerName(string name)
		{
			KMLWriter kml = new KMLWriter();
			kml.writeProperty("n", name);
			NetThread.addMessageToRequestQueue("player.php", "NAME", kml, NetFlags.IsImportant);
		}
	}
}

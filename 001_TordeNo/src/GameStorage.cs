using System.IO;
using Snippets;
using TordeNo.Networking;

namespace TordeNo
{
	//! Saves and loads what the game keeps between runs, as KML files in the app's local folder.
	static class GameStorage
	{
		const string DataFile = "tordeno.kml";
		const string NetworkThreadFile = "netthread.kml";
		const string TombstoneFile = "tombstone.kml";

		//! The config, the stats and the progress.
		public static void saveData()
		{
			KMLWriter kml = new KMLWriter();
			kml.writeSerializedProperty("cfg", g.cfg);
			kml.writeSerializedProperty("stats", g.stats);
			kml.writeSerializedProperty("progress", g.progress);
			FileIO.writeLocalFile(DataFile, kml);
		}

		public static void loadData()
		{
			KMLTree tree = KMLTree.createKMLTree(FileIO.readLocalFile(DataFile));
			if(tree == null)
				return;
			g.cfg = tree.getSubtree("cfg")?.getSerializedValue<GameConfig>() ?? g.cfg;
			g.stats = tree.getSubtree("stats")?.getSerializedValue<Stats>() ?? g.stats;
			g.progress = tree.getSubtree("progress")?.getSerializedValue<GameProgress>() ?? g.progress;
		}

		//! The messages that the network thread must still deliver.
		public static void saveNetworkThreadData()
		{
			KMLWriter kml = new KMLWriter();
			NetThread.saveImportantMessages(kml);
			FileIO.writeLocalFile(NetworkThreadFile, kml);
		}

		public static void loadNetworkThreadData()
		{
			KMLTree tree = KMLTree.createKMLTree(FileIO.readLocalFile(NetworkThreadFile));
			if(tree != null)
				NetThread.loadImportantMessages(tree);
		}

		//! The game being played, so that it can be resumed where it was left.
		public static void saveTombstone()
		{
			if(g.partida.onlineGame)
				return;	// a game with other players is not resumed alone
			KMLWriter kml = new KMLWriter();
			kml.writeSerializedProperty("partida", g.partida);
			kml.writeSerializedProperty("player", g.player);
			g.level.saveTombstone(kml);
			if(pcfg.railModeVersion)
				Control.saveTombstoneRailShooter(kml);
			FileIO.writeLocalFile(TombstoneFile, kml);
		}

		public static bool isTombstoneAvailable()
		{
			return pcfg.plaformAllowsTombstone && FileIO.localFileExists(TombstoneFile);
		}

		public static void eraseTombstone()
		{
			FileIO.eraseLocalFile(TombstoneFile);
		}

		//! Loads the saved game's level, puts the saved state back on it and plays it.
		public static bool loadTombstone()
		{
			MemoryStream ms = FileIO.readLocalFile(TombstoneFile);
			if(ms == null)
				return false;

			KMLReader kml = new KMLReader(ms);
			Player player = null;
			string header;
			try
			{
				while(kml.readHeader(out header) == KMLReaderStatus.Ok)
				{
					switch(header)
					{
					case "partida":
						Partida partida = (Partida)kml.readSerializedProperty(typeof(Partida));
						if(partida == null)
							return false;
						g.partida = new Partida { dificultat = partida.dificultat, nCity = partida.nCity, nLevel = partida.nLevel, onlineGame = partida.onlineGame };
						g.game.loadLevel();	// starts the level afresh; the saved counters and menu go back on it
						g.partida = partida;
						break;
					case "player":
						player = (Player)kml.readSerializedProperty(typeof(Player));
						break;
					case "level":
						kml.readString();
						if(!g.level.loadTombstone(kml))
							return false;
						break;
					case "rsdata":
						Control.loadTombstoneRailShooter(kml);
						break;
					default:
						kml.skip();
						break;
					}
				}
			}
			catch(System.Exception)
			{
				return false;	// a damaged tombstone is not resumed
			}
			if(player == null)
				return false;

			g.player = player;
			g.mainFSM.initPlay();
			return true;
		}
	}
}

using System.Collections.Generic;

namespace TordeNo
{
	//! The game's local log: the lines that the debug screens show.
	static class Log
	{
		public static void log(string msg)
		{
			g.log(msg);
		}

		public static List<string> getLogList()
		{
			return g.logText;
		}
	}
}

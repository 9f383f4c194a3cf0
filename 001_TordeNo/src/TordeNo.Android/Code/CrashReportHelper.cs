using System;
using TordeNo.Networking;

namespace Snippets
{
	//! Sends an error the game caught to the server's debug log, with its stack trace.
	public static class CrashReportHelper
	{
		public static void reportUnhandledException(Exception e, string extraInfo = null, string logType = null)
		{
			string msg = extraInfo == null ? getStackTrace(e) : extraInfo + "\n" + getStackTrace(e);
			try
			{
				NetSend.debugLog(-1, msg, logType ?? "DEBUG_LOG");
			}
			catch (Exception)
			{
				// a crash report must never crash the game
			}
		}

		public static string getStackTrace(Exception e)
		{
			return e == null ? "" : e.ToString();
		}
	}
}

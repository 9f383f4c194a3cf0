/*
 * Shows short-lived on-screen messages. addMessage translates the text and either refreshes the
 * last entry or appends a new one stamped with the game clock. draw first prunes entries whose
 * alpha has reached zero, then prints the rest stacked upward from the bottom of the GUI. Alpha
 * comes from elapsed time alone: full for most of a message's life, then a linear fade.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Snippets;

namespace TordeNo
{
	class ConsoleMessage
	{
		public string message;
		public int insertionTime;
	}
	
	static class GameConsole
	{
		static List<ConsoleMessage> messageList = new List<ConsoleMessage> ();
		
		/// <summary>
		/// In milliseconds, a message stays fully opaque for 4500 ms, then fades over the last 500
		/// ms.
		/// </summary>
		static int MessageOnScreenTime = 5000;
		static int MessageFadeoutTime = 500;
		
		//-----------------------------------------------------------------------
		public static void clear ()
		{
			messageList.Clear ();
		}

		//-----------------------------------------------------------------------
		public static void addMessage (string msg, bool forceDuplicationIfNeeded = false)
		{
			// The text is translated before the comparison, so duplicates are detected on the
			// translated string.
			msg = g.t (msg);
			
			// Repeating the latest message only restarts its timer, unless duplication is forced.
			if (!forceDuplicationIfNeeded && messageList.Count() > 0 && msg == messageList [messageList.Count() - 1].message) {
				messageList [messageList.Count() - 1].insertionTime = g.tordeNoTime.totalMilis;
			} else
				messageList.Add (new ConsoleMessage () { message = msg, insertionTime = g.tordeNoTime.totalMilis });
		}

		//-----------------------------------------------------------------------
		static void update (TordeNoTime kgt)
		{
			// Iterating backwards keeps RemoveAt from shifting entries that have not been checked
			// yet.
			for (int i = messageList.Count() - 1; i >= 0; i--) {
				if (calculateAlpha (messageList [i]) == 0.0f) {
					messageList.RemoveAt (i);
				}
			}
		}
		
		//-----------------------------------------------------------------------
		static float calculateAlpha (ConsoleMessage msg)
		{
			if (g.tordeNoTime.totalMilis - msg.insertionTime >= MessageOnScreenTime)
				return 0.0f;
			if (g.tordeNoTime.totalMilis - msg.insertionTime < MessageOnScreenTime - MessageFadeoutTime)
				return 1.0f;
			
			// Example: 4750 ms after insertion, dif = 4750 - 4500 = 250, so alpha = 1 - 250 / 500
			// = 0.5.
			int dif = g.tordeNoTime.totalMilis - msg.insertionTime - (MessageOnScreenTime - MessageFadeoutTime);
			return 1.0f - (float)dif / (float)MessageFadeoutTime;
		}
		
		//-----------------------------------------------------------------------
		public static void draw (TordeNoTime kgt)
		{
			update (kgt);
			// Expired messages are still pruned when nCity is -1; only the printing is skipped.
			if (g.partida.nCity == -1)
				return;
				
			// The oldest message is printed lowest and each newer one 25 pixels higher.
			int y = g.guiHeight - 25;
			for (int i = 0; i < messageList.Count(); i++) {
				float alpha = calculateAlpha (messageList [i]);
				g.defaultFont.setAlpha (alpha);
				g.defaultFont.spaceWidth = 17;
				int posX = 4;
				if (pcfg.railModeVersion)
					posX = 124;
				g.defaultFont.print (g.spriteBatch, posX, y, messageList [i].message, Snippets.PrintFlags.Alpha);
				y -= 25;
				
			}
		}

	}
}

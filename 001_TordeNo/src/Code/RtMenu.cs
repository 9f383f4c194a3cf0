/*
 * Collects the clickable rectangles a menu registers each frame and decides which one was chosen.
 * RtDraw resets the list, addRectangle registers options while drawing, and RtUpdate takes a
 * pending forced option first, then the gamepad cursor, then the first tapped rectangle.
 */
using System;
using TordeNo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Android.Views;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace Snippets
{
	class MenuGenerator
	{
		public static bool EnabledInteraction = true;

		const int MaxMenuOptions = 128;

		static List<RtMenuOption> optionList = new List<RtMenuOption>(); 

		static string forcedNextOption = null;
		/// <summary>
		/// Pooled options are reused each frame. RtDraw must have run at least once before
		/// addRectangle, and at most 128 rectangles fit between two RtDraw calls.
		/// </summary>
		static RtMenuOption [] rtMenuOptionPool;
		static int currentMenuOptionPool = 0;

		static bool oneExceptionThrown = false;
		/// <summary>
		/// The id is accepted only if it is registered right now; otherwise the call is ignored.
		/// </summary>
		public static void setForcedNextOptionIfAvailable(String str)
		{
			foreach (RtMenuOption option in optionList)
			{
				if (option.id == str)
				{
					forcedNextOption = str;
					return;
				}
			}
		}

		public static int getNumAvailableOptions()
		{
			return optionList.Count;
		}

		public static void addRectangle(Rectangle rect, String id)
		{
			RtMenuOption opt = rtMenuOptionPool[currentMenuOptionPool ++];
			opt.rect = rect;
			opt.id = id;
			optionList.Add(opt);
		}

		public static void RtDraw()
		{
			if (rtMenuOptionPool == null)
			{
				rtMenuOptionPool = new RtMenuOption[MaxMenuOptions];
				for (int i = 0; i < MaxMenuOptions; i ++)
				{
					rtMenuOptionPool[i] = new RtMenuOption();
				}
			}

			optionList.Clear();
			currentMenuOptionPool = 0;
		}

		public static bool RtUpdate(out String choosenOption)
		{
			// A forced option is returned once, even while interaction is disabled.
			if (forcedNextOption != null)
			{
				choosenOption = forcedNextOption;
				forcedNextOption = null;
				return true;
			}
			choosenOption = null;

			if (!EnabledInteraction)
				return false;

			if (g.pad != null)
			{
				var opt = GenericMenuPadControl.update(g.pad, optionList);
				if (opt != null)
				{
					choosenOption = opt.id;
					return true;
				}
			}

			foreach (var gesture in GestureManager.gestureList)
			{
				if (gesture.GestureType == GestureType.Tap)
				{
					foreach (var rt in optionList)
					{
						// The hit test includes the edges, and the first rectangle in registration
						// order that contains the tap wins.
						if (rt.rect.X > gesture.Position.X)
							continue;
						if (rt.rect.Y > gesture.Position.Y)
							continue;
						if (rt.rect.X + rt.rect.Width < gesture.Position.X)
							continue;
						if (rt.rect.Y + rt.rect.Height < gesture.Position.Y)
							continue;

						choosenOption = rt.id;
						return true;
					}
				}
			}

			return false;
		}

		public static bool optionExists(string opt)
		{
			foreach (RtMenuOption rt in optionList)
			{
				if (rt.id == opt)
				{
					return true;
				}
			}
			return false;
		}
	}
}

/*
 * Drives gamepad navigation over the rectangles a menu registers as selectable options.
 * RtMenuOption pairs a rectangle with an id, and GenericMenuPadControl keeps one highlight cursor,
 * made of a position interpolator and a size interpolator, that moves between option centers. Each
 * update first applies any selection forced through the setters, then reads the direction, accept
 * and cancel keys, and otherwise advances the cursor or snaps it to the nearest option. All state
 * is static, so every menu shares the same cursor, and savePadControlStatus with
 * loadPadControlStatus let a menu keep and restore it.
 */
using System;
using TordeNo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using Rectangle = Microsoft.Xna.Framework.Rectangle;
using Snippets.GamePads;
using System.Linq;

namespace Snippets
{
	public class RtMenuOption
	{
		public Point center
		{ 
			get
			{
				// Integer division rounds the center down; for example X 10 and Width 5 give 12.
				return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			}
		}

		public Vector2 vCenter
		{
			get
			{
				// Gives the same rounded center as a Vector2, so cursor targets always lie on
				// whole pixels.
				return new Vector2(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			}
		}

		public Vector2 vSize
		{
			get
			{
				return new Vector2(rect.Width, rect.Height);
			}
		}

		public Rectangle rect;
		public string id;
	}

	public static class GenericMenuPadControl
	{
		/// <summary>
		/// vPos holds the cursor center and vSize holds its width and height, and both are eased
		/// toward their targets.
		/// </summary>
		static VectorInterpolator vPos = new VectorInterpolator();
		static VectorInterpolator vSize = new VectorInterpolator();

		public static bool RenderDisabled{ get; set; }

		public static event EventHandler<EventArgs> ChangedSelection;

		public static void setAcceptPadKeyList(List<PadKey> _acceptPadKeyList)
		{
			acceptPadKeyList = _acceptPadKeyList;
		}
		public static void setCancelPadKeyList(List<PadKey> _cancelPadKeyList)
		{
			cancelPadKeyList = _cancelPadKeyList;
		}

		static GenericMenuPadControl()
		{
			// The empty handler means ChangedSelection is never null when
			// retargetMovementIfPossible raises it.
			ChangedSelection += (s, e) =>
			{};

			// The default keys are X to accept and O to cancel. The setters replace these lists by
			// reference.
			acceptPadKeyList = new List<PadKey>{PadKey.X};
			cancelPadKeyList = new List<PadKey>{PadKey.O};
		}

		/// <summary>
		/// Update this instance of menu pad control.
		/// </summary>
		/// <returns>The ID of the selected option if any</returns>
		public static RtMenuOption update(IGamePad pad, List<RtMenuOption> options)
		{
			// Returns an option only when an accept key was pressed, and null otherwise, including
			// when pad is null.
			if (pad == null)
				return null;

			RtMenuOption ret;
			// A forced selection stays pending until the named or indexed option exists in
			// options, so it can take effect on a later frame. The name wins over the index, and
			// both are cleared together once an option is found.
			if (forcedOption != null || forcedOptionIndex != -1)
			{
				RtMenuOption rt;
				if (forcedOption != null)
				{
					rt = getMenuOptionByName(options, forcedOption);
				}
				else
				{
					rt = getMenuOptionByIndex(options, forcedOptionIndex);
				}
				if (rt != null)
				{
					// Duration 0 jumps straight to the option, while 0.25 animates the move.
					vPos.setNewTargetD(rt.vCenter, forcedImmediateSet ? 0 : 0.25);
					vSize.setNewTargetD(rt.vSize, forcedImmediateSet ? 0 : 0.25);

					forcedOption = null;
					forcedOptionIndex = -1;
				}
			}

			ret = updatePad(pad, options);
			if (ret != null)
				return ret;

			// snap to nearest item
			if (vPos.isAtTarget())
			{
				RtMenuOption rt = getNearestMenuItem(vPos.currentPosition, options);
				if (rt != null)
				{
					Vector2 v = rt.vCenter;
					if (vPos.currentPosition != v)
					{
						vPos.setNewTargetD(v, 0.25);
						vSize.setNewTargetD(rt.vSize, 0.25);
					}
				}
			}
			else
			{
				vPos.updateD(g.tordeNoTime.secondsThisFrame);
				vSize.updateD(g.tordeNoTime.secondsThisFrame);
			}

			return null;
		}

		public static GenericMenuPadControlStatus savePadControlStatus()
		{
			// Stores the targets rather than the current positions, so a restored cursor lands
			// where it was heading.
			return new GenericMenuPadControlStatus {pos = vPos.getTarget(), size = vSize.getTarget()};
		}

		public static void loadPadControlStatus(GenericMenuPadControlStatus status)
		{
			// Duration 0 places the restored cursor at once, with no animation.
			vPos.setNewTargetD(status.pos, 0);
			vSize.setNewTargetD(status.size, 0);
		}

		/// <summary>
		/// Linear scan that returns the first option with a matching id, or null when none matches.
		/// </summary>
		static RtMenuOption getMenuOptionByName(List<RtMenuOption> options, string name)
		{
			int i;
			for (i = 0; i < options.Count(); i++)
			{
				if (options[i].id == name)
					return options[i];
			}
			return null;
		}

		static RtMenuOption getMenuOptionByIndex(List<RtMenuOption> options, int index)
		{
			if (index < 0 || index >= options.Count)
				return null;

			return options[index];
		}

		static RtMenuOption updatePad(IGamePad pad, List<RtMenuOption> options)
		{
			// The target is read once, so if two directions are pressed in the same frame, both
			// searches start from the same point and the later retarget wins.
			Vector2 pos = vPos.getTarget();

			if (pad.buttonJustPressed(PadKey.Up))
				retargetMovementIfPossible(findOptionInDirection(options, PadKey.Up, pos));
			if (pad.buttonJustPressed(PadKey.Down))
				retargetMovementIfPossible(findOptionInDirection(options, PadKey.Down, pos));
			if (pad.buttonJustPressed(PadKey.Left))
				retargetMovementIfPossible(findOptionInDirection(options, PadKey.Left, pos));
			if (pad.buttonJustPressed(PadKey.Right))
				retargetMovementIfPossible(findOptionInDirection(options, PadKey.Right, pos));

			foreach (var key in acceptPadKeyList)
			{
				if (pad.buttonJustPressed(key))
				{
					// Uses the target rather than the animated position, so accepting while the
					// cursor is moving selects its destination.
					return getNearestMenuItem(vPos.getTarget(), options);
				}
			}
			foreach (var key in cancelPadKeyList)
			{
				if (pad.buttonJustPressed(key))
				{
					// Sets g.backPressed and keeps checking the other keys. Cancel never returns
					// an option.
					g.backPressed = true;
				}
			}
			return null;
		}

		/// <summary>
		/// Scanning stops at the first option with a null id. A candidate must lie strictly on the
		/// pressed side. The first pass also drops options that lie more sideways than forward, and
		/// if none remain, a second pass runs without that filter. For example, from (100,100)
		/// pressing Up, an option at (160,80) has dx 60 &gt; dy 20, so it is found only in the
		/// second pass.
		/// </summary>
		private static RtMenuOption findOptionInDirection(List<RtMenuOption> options, PadKey dir, Vector2 pos, bool discard45degrees = true)
		{
			int i;
			float dist = 0;
			int chosenIndex = -1;
			for (i = 0; i < options.Count(); i ++)
			{
				RtMenuOption rt = options[i];
				if (rt.id == null)
					break;
				Vector2 v = rt.vCenter;

				if (dir == PadKey.Up && pos.Y <= v.Y)
					continue;
				if (dir == PadKey.Down && pos.Y >= v.Y)
					continue;
				if (dir == PadKey.Left && pos.X <= v.X)
					continue;
				if (dir == PadKey.Right && pos.X >= v.X)
					continue;

				if (discard45degrees)
				{
					if ((dir == PadKey.Up || dir == PadKey.Down) && Math.Abs(pos.X - v.X) > Math.Abs(pos.Y - v.Y))
						continue;
					if ((dir == PadKey.Left || dir == PadKey.Right) && Math.Abs(pos.X - v.X) < Math.Abs(pos.Y - v.Y))
						continue;
				}

				float newDist = Vector2.Distance(pos, v);

				if (chosenIndex == -1 || newDist < dist)
				{
					chosenIndex = i;
					dist = newDist;
				}
			}

			if (chosenIndex == -1)
			{
				if (!discard45degrees)
					return null;
				return findOptionInDirection(options, dir, pos, false);
			}

			return options[chosenIndex];
		}

		/// <summary>
		/// Nothing happens when the option is already the target, so ChangedSelection fires only on
		/// a real move.
		/// </summary>
		static void retargetMovementIfPossible(RtMenuOption choosenOption)
		{
			if (choosenOption == null || choosenOption.vCenter == vPos.getTarget())
				return;
			vPos.setNewTargetD(choosenOption.vCenter, 0.25);
			vSize.setNewTargetD(choosenOption.vSize, 0.25);
			ChangedSelection(null, EventArgs.Empty);
		}

		static RtMenuOption getNearestMenuItem(Vector2 p, List<RtMenuOption> options)
		{
			int i;
			int nearestIndex = -1;
			float distance = 0;
			for (i = 0; i < options.Count(); i ++)
			{
				if (options[i].id == null)
					break;
				Vector2 v = options[i].vCenter;

				// Squared distance is enough for comparing. Ties keep the earlier option, and
				// scanning stops at a null id.
				float newDistance = (Tools.sqr(v.X - p.X) + Tools.sqr(v.Y - p.Y));
				if (nearestIndex == -1 || newDistance < distance)
				{
					distance = newDistance;
					nearestIndex = i;
				}
			}
			if (nearestIndex == -1)
				return null;
			return options[nearestIndex];
		}

		static string forcedOption = null;
		static int forcedOptionIndex = -1;
		/// <summary>
		/// Both setters share forcedImmediateSet, so the later call decides whether the jump is
		/// immediate.
		/// </summary>
		static bool forcedImmediateSet = false;
		public static void setSelectedOption(string option, bool immediateSet = false) {
			forcedOption = option;
			forcedImmediateSet = immediateSet;
		}
		public static void setSelectedOptionIndex(int index, bool immediateSet = false) {
			forcedOptionIndex = index;
			forcedImmediateSet = immediateSet;
		}

		public static Rectangle getMenuPadPosition()
		{
			// Centers the rectangle on the animated position; for example position (100,50) and
			// size (40,20) give (80,40,40,20).
			return new Rectangle ((int)(vPos.currentPosition.X - vSize.currentPosition.X / 2), (int)(vPos.currentPosition.Y - vSize.currentPosition.Y / 2), (int)vSize.currentPosition.X, (int)vSize.currentPosition.Y);
		}

		static List<PadKey> acceptPadKeyList;
		static List<PadKey> cancelPadKeyList;
	}
}

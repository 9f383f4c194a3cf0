// Stand-in for Android's RelativeLayout.LayoutParams (keeps its rules) and LayoutRules.
using System.Collections.Generic;
using Android.Views;

namespace Android.Widget
{
	public class RelativeLayout
	{
		public class LayoutParams : ViewGroup.LayoutParams
		{
			public readonly List<LayoutRules> rules = new List<LayoutRules>();

			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public void AddRule(LayoutRules verb)
			{
				// Repeats are kept; Android keeps one slot per verb.
				rules.Add(verb);
			}
		}
	}

	public enum LayoutRules
	{
		AlignParentLeft = 9,
		AlignParentTop = 10
	}
}

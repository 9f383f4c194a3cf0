// Stand-in for Android's ViewGroup: keeps its children and their layout parameters.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
	public class ViewGroup : View
	{
		public readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		/// <summary>
		/// Both overloads add a null child here; Android throws on a null child.
		/// </summary>
		public void AddView(View child)
		{
			children.Add(child);
		}

		public void AddView(View child, LayoutParams layoutParams)
		{
			if(child != null)
				child.LayoutParameters = layoutParams;
			children.Add(child);
		}

		public class LayoutParams
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public int Width { get; set; }
			public int Height { get; set; }

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}
		}
	}
}

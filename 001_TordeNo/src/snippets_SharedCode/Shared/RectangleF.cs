/*
 * Float rectangle stored as a position plus a size. Its edge properties move one edge while
 * keeping the opposite edge fixed. It also offers containment and overlap tests, rounding to an
 * integer Rectangle, and symmetric growth.
 */
using Microsoft.Xna.Framework;

namespace Snippets
{
	/**
	 * @brief Rectangle with float values (We already have int one...).
	 */
	[System.Diagnostics.DebuggerDisplay("x1={x1} x2={x2} y1={y1} y2={y2}")]
	public struct RectangleF
	{
		public float X;
		public float Y;
		public float Width;
		public float Height;

		public RectangleF(float x, float y, float width, float height)
		{
			this.X = x;
			this.Y = y;
			Width = width;
			Height = height;
		}

		public RectangleF(Vector2 pos, Vector2 size)
		{
			X = pos.X;
			Y = pos.Y;
			Width = size.X;
			Height = size.Y;
		}

		/// <summary>
		/// Setting x1 or y1 recomputes the size from the old far edge before moving the origin, so
		/// the far edge stays put. For example, X 10 with Width 20 (x2 30), after setting x1 to 15,
		/// gives Width 15 and X 15. Setting x2 or y2 changes only the size.
		/// </summary>
		public float x1 { get { return X; } set { Width = x2 - value; X = value; } }
		public float y1 { get { return Y; } set { Height = y2 - value; Y = value; } }
		public float x2 { get { return X + Width; } set { Width = value - x1; } }
		public float y2 { get { return Y + Height; } set { Height = value - y1; } }
		public float centerX { get { return X + (Width * 0.5f); } }
		public float centerY { get { return Y + (Height * 0.5f); } }

		public Rectangle toRectangle()
		{
			// Adds 0.5 and then truncates, which rounds halves up for non-negative values. The int
			// cast truncates toward zero for negative ones.
			return new Rectangle((int)(x1 + 0.5f), (int)(y1 + 0.5f), (int)(Width + 0.5f), (int)(Height + 0.5f));
		}

		/// <summary>
		/// Half-open test: the left and top edges count as inside, the right and bottom edges do
		/// not.
		/// </summary>
		public bool Contains(Vector2 v)
		{
			if (v.X < x1) return false;
			if (v.X >= x2) return false;
			if (v.Y < y1) return false;
			if (v.Y >= y2) return false;
			return true;
		}

		/// <summary>
		/// Edges may coincide, so a rectangle contains itself.
		/// </summary>
		public bool Contains(RectangleF other)
		{
			if (other.x1 < x1) return false;
			if (other.x2 > x2) return false;
			if (other.y1 < y1) return false;
			if (other.y2 > y2) return false;
			return true;
		}

		/// <summary>
		/// Closed test: rectangles that only touch along an edge count as intersecting.
		/// </summary>
		public bool Intersects(RectangleF other)
		{
			if (x1 > other.x2) return false;
			if (x2 < other.x1) return false;
			if (y1 > other.y2) return false;
			if (y2 < other.y1) return false;
			return true;
		}

		/// <summary>
		/// Moves every edge outward by dx or dy, so each size grows by twice that amount; negative
		/// values shrink the rectangle.
		/// </summary>
		public void Inflate(float dx, float dy)
		{
			X -= dx;
			Y -= dy;
			Width += dx * 2f;
			Height += dy * 2f;
		}


	}
}

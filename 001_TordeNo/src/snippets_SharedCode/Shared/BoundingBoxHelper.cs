/*
 * Grows an axis-aligned bounding box one point at a time, either with raw points or with points
 * passed through a matrix. The box helpers feed all eight corners of the input box through the
 * point routine, so a transformed box stays fully enclosed even after rotation.
 */
using Microsoft.Xna.Framework;

namespace Snippets
{
	/// <summary>
	/// Computes BoundingBox of a set of vertices.
	/// </summary>
	public static class BoundingBoxHelper
	{
		public static void addVertex(ref BoundingBox boundingBox, Vector3 pos)
		{
			// A box with both Min and Max at the origin counts as empty, so the first point sets
			// both corners. This also holds for a box that really is a single point at the origin.
			if (boundingBox.Min == Vector3.Zero && boundingBox.Max == Vector3.Zero) {
				boundingBox.Min = boundingBox.Max = pos;
				return;
			}
			if (boundingBox.Min.X > pos.X) boundingBox.Min.X = pos.X;
			if (boundingBox.Min.Y > pos.Y) boundingBox.Min.Y = pos.Y;
			if (boundingBox.Min.Z > pos.Z) boundingBox.Min.Z = pos.Z;
			if (boundingBox.Max.X < pos.X) boundingBox.Max.X = pos.X;
			if (boundingBox.Max.Y < pos.Y) boundingBox.Max.Y = pos.Y;
			if (boundingBox.Max.Z < pos.Z) boundingBox.Max.Z = pos.Z;
		}

		/// <summary>
		/// Adding all eight corners gives the same result as adding only Min and Max, and it
		/// mirrors the transformed version below.
		/// </summary>
		public static void addBoundingBox(ref BoundingBox outBB, BoundingBox inBB)
		{
			addVertex(ref outBB, new Vector3(inBB.Min.X, inBB.Min.Y, inBB.Min.Z));
			addVertex(ref outBB, new Vector3(inBB.Min.X, inBB.Min.Y, inBB.Max.Z));
			addVertex(ref outBB, new Vector3(inBB.Min.X, inBB.Max.Y, inBB.Min.Z));
			addVertex(ref outBB, new Vector3(inBB.Min.X, inBB.Max.Y, inBB.Max.Z));
			addVertex(ref outBB, new Vector3(inBB.Max.X, inBB.Min.Y, inBB.Min.Z));
			addVertex(ref outBB, new Vector3(inBB.Max.X, inBB.Min.Y, inBB.Max.Z));
			addVertex(ref outBB, new Vector3(inBB.Max.X, inBB.Max.Y, inBB.Min.Z));
			addVertex(ref outBB, new Vector3(inBB.Max.X, inBB.Max.Y, inBB.Max.Z));
		}

		/// <summary>
		/// Transforms the point by the full matrix, translation included, before adding it.
		/// </summary>
		public static void addTransformedVertex(ref BoundingBox bb, ref Matrix transf, Vector3 vect)
		{
			var transfVect = Vector3.Transform(vect, transf);
			addVertex(ref bb, transfVect);
		}

		/// <summary>
		/// Transforming only Min and Max would miss extents after rotation, so all eight corners
		/// are mapped. For example, a box from (0,0,0) to (1,1,1) rotated 45 degrees about Z spans
		/// X from about -0.707 to 0.707, while its Min and Max alone both map to X = 0.
		/// </summary>
		public static void addTransformedBoundingBox(ref BoundingBox outBB, ref Matrix transf, BoundingBox inBB)
		{
			addTransformedVertex(ref outBB, ref transf, new Vector3(inBB.Min.X, inBB.Min.Y, inBB.Min.Z));
			addTransformedVertex(ref outBB, ref transf, new Vector3(inBB.Min.X, inBB.Min.Y, inBB.Max.Z));
			addTransformedVertex(ref outBB, ref transf, new Vector3(inBB.Min.X, inBB.Max.Y, inBB.Min.Z));
			addTransformedVertex(ref outBB, ref transf, new Vector3(inBB.Min.X, inBB.Max.Y, inBB.Max.Z));
			addTransformedVertex(ref outBB, ref transf, new Vector3(inBB.Max.X, inBB.Min.Y, inBB.Min.Z));
			addTransformedVertex(ref outBB, ref transf, new Vector3(inBB.Max.X, inBB.Min.Y, inBB.Max.Z));
			addTransformedVertex(ref outBB, ref transf, new Vector3(inBB.Max.X, inBB.Max.Y, inBB.Min.Z));
			addTransformedVertex(ref outBB, ref transf, new Vector3(inBB.Max.X, inBB.Max.Y, inBB.Max.Z));
		}
	}
}

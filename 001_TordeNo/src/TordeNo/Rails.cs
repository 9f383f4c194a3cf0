/*
 * Defines rail paths made of nodes and maps a position on a path, given as a node index plus a
 * fraction through that node's segment, to a 2D point. postprocess must run after a path is
 * loaded: it links each node back to its path and prepares each segment. A segment becomes either
 * a Catmull-Rom spline resampled into evenly spaced points with a measured length, or a straight
 * line. RailPath.computePosition finds the segment's end node, following a transfer to another
 * named path at the end of the list. The node's own computePosition then interpolates within the
 * segment.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
	public class RailNode
	{
		public Vector2 pos;
		[XmlIgnore]
		public RailPath owner;

		public float length;
		public int stopOrGo;
		public string text;
		public Single speed;

		public NodeInterpolationMode interpolationMode = NodeInterpolationMode.Catmull;

		[XmlIgnore]
		public CatmullTools.CatmullSplitInfo[] points;

		/// <summary>
		/// Number of equal-distance intervals each Catmull segment is resampled into; points holds
		/// nPoints + 1 entries.
		/// </summary>
		const int nPoints = 128;

		public RailNode() { }
		public RailNode(RailPath _owner) { owner = _owner; }

		/// <summary>
		/// The last node has no successor, so its length is -1. RailPath.computePosition fills it
		/// in once a transfer target is known.
		/// </summary>
		public void setAsLinearInterpolation(RailNode _this, RailNode next)
		{
			interpolationMode = NodeInterpolationMode.Linear;
			if (next == null)
			{
				length = -1;
			}
			else
			{
				length = Vector2.Distance(_this.pos, next.pos);
			}

		}

		/// <summary>
		/// Samples the spline between _this and r2 at 1024 points; r0 and r3 only shape the curve.
		/// The last sample's distanceFromStart is the arc length, and the points are resampled into
		/// 128 intervals of equal distance, so stepping t moves at even speed along the curve. The
		/// final point is set exactly to r2's position so the segment ends on the next node.
		/// </summary>
		public void computeCatmullPoints(RailNode r0, RailNode _this, RailNode r2, RailNode r3)
		{

			const int sampleCount = 1024;
			var c0000 = r0;
			var c1111 = _this;
			var c2222 = r2;
			var c3333 = r3;

			var sampled = CatmullTools.getPositionArrayFromCatmull(c0000.pos, c1111.pos, c2222.pos, c3333.pos,
				sampleCount);
			// Get the total length of this spline
			length = sampled[sampled.Length - 1].distanceFromStart;

			// Get nPoints + 1 evenly separated points
			points = new CatmullTools.CatmullSplitInfo[nPoints + 1];
			for (int a = 0; a < nPoints; a++)
			{
				//Cada t      és un segment de sampled[]
				float t = (float)a / (float)nPoints;

				points[a].pos = CatmullTools.sampleLinear(sampled, t, length);
				points[a].distanceFromStart = t * length;
			}

			// Insert last point
			points[nPoints].pos = c2222.pos;
			points[nPoints].distanceFromStart = length;

		}

		/// <summary>
		/// t is the fraction through the segment, from 0 to 1. For Catmull, t = 0.5 picks intervals
		/// 64 and 65 and lerps to distance 0.5 * length, which lands on points[64]. t = 1 gives s =
		/// 128, which is clamped to 127 so points[s + 1] stays in range.
		/// </summary>
		public Vector2 computePosition(float t, RailNode next)
		{
			if (interpolationMode == NodeInterpolationMode.Linear)
			{
				return Tools.lerp(pos, next.pos, 0.0f, 1.0f, t);
			}
			int s = (int)(nPoints * t);
			//Clamp
			if (s >= nPoints)
				s = nPoints - 1;

			var sampleA = points[s];
			var sampleB = points[s + 1];

			float desiredPos = t * length;
			return Tools.lerp(sampleA.pos, sampleB.pos, sampleA.distanceFromStart, sampleB.distanceFromStart, desiredPos);
		}
	}

	public class RailPath
	{
		public string name;
		public RailNode[] nodeList;

		RailNode getCurrentNode(RailPosition currentPos)
		{
			if (currentPos.path.nodeList.Length <= currentPos.pathNode)
				return null;
			RailNode currentNode = currentPos.path.nodeList[currentPos.pathNode];

			return currentNode;
		}

		RailPath getPathByName(string name)
		{
			for (int a = 0; a < g.level.pathList.Length; a++)
			{
				if (g.level.pathList[a].name == name)
					return g.level.pathList[a];
			}
			return null;
		}

		RailNode getNextNode(RailPosition currentPos)
		{
			// At the end of the node list, a node with stopOrGo 4 names another path in text and
			// continues at that path's first node. Any other end node has no next node.
			if (currentPos.path.nodeList.Length <= currentPos.pathNode + 1)
			{
				RailNode currentNode = getCurrentNode(currentPos);
				if (currentNode.stopOrGo == 4)	// Transfer
				{
					var path = getPathByName(currentNode.text);
					if (path != null)
					{
						return path.nodeList[0];
					}
				}

				return null;
			}
			RailNode nextNode = currentPos.path.nodeList[currentPos.pathNode + 1];

			return nextNode;
		}

		RailNode getPreviousNode(RailPosition currentPos)
		{
			if (currentPos.pathNode <= 0)
				return null;
			RailNode nextNode = currentPos.path.nodeList[currentPos.pathNode - 1];

			return nextNode;
		}

		/// <summary>
		/// Returns Vector2.Zero when the last node has no transfer target. For a transfer, the
		/// stored length of -1 is replaced on first use by the straight distance to the other
		/// path's first node.
		/// </summary>
		public Vector2 computePosition(RailPosition currentPos)
		{
			RailNode next = null;
			RailNode currentNode = nodeList[currentPos.pathNode];

			if (currentPos.pathNode + 1 < nodeList.Length)
			{
				next = nodeList[currentPos.pathNode + 1];
			}
			else
			{
				next = getNextNode(currentPos);
				if (next == null)
				{
					return Vector2.Zero;
				}
				if (currentNode.length < 0)
				{
					currentNode.length = Vector2.Distance(currentNode.pos, next.pos);
				}
			}
			return currentNode.computePosition(currentPos.nodePercentage, next);
		}

		Vector2 computePositionCatmull(RailPosition currentPos)
		{
			var next = getCurrentNode(currentPos);
			var next2 = getNextNode(currentPos);

			var prev = currentPos.path.nodeList[currentPos.pathNode - 1];
			var next3 = currentPos.path.nodeList[currentPos.pathNode + 2];

			return Vector2.CatmullRom(prev.pos, next.pos, next2.pos, next3.pos, currentPos.nodePercentage);
		}

		public Vector2 computePositionLinear(RailPosition currentPos)
		{
			RailNode next = getCurrentNode(currentPos);
			RailNode next2 = getNextNode(currentPos);

			return next.pos + (next2.pos - next.pos) * currentPos.nodePercentage;
		}

		public void postprocess()
		{
			for (int a = 0; a < nodeList.Length; a++)
			{
				nodeList[a].owner = this;
				// A Catmull segment needs one node before it and two after, so only indices 1 to
				// Length - 3 qualify. With 5 nodes, nodes 1 and 2 become splines and nodes 0, 3
				// and 4 are linear. Nodes already marked Linear stay linear.
				if (a >= 1 && a < nodeList.Length - 2 && nodeList[a].interpolationMode != NodeInterpolationMode.Linear)
				{
					//node-wise CATMULL preparations
					nodeList[a].interpolationMode = NodeInterpolationMode.Catmull;
					nodeList[a].computeCatmullPoints(nodeList[a - 1], nodeList[a], nodeList[a + 1], nodeList[a + 2]);
				}
				else
				{
					//node-wise LINEAR preparations
					RailNode next = null;
					if (a != nodeList.Length - 1)
						next = nodeList[a + 1];

					nodeList[a].setAsLinearInterpolation(nodeList[a], next);
				}


			}
		}

	}
}

/*
 * A 52-byte skinned GPU vertex. Pack = 1 places the fields at the declared offsets: 0, 12, 24, 32
 * (four index bytes) and 36 (four weight floats, ending at 52).
 */
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace Snippets
{
	//! A skinned model vertex: up to 4 bones and their weights (k3d format "PNTBW").
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct VertexPositionNormalTextureSkin : IVertexType
	{
		public Vector3 Position;
		public Vector3 Normal;
		public Vector2 TextureCoordinate;
		/// <summary>
		/// One byte per index, so each index can address bones 0 to 255 only.
		/// </summary>
		public Byte4 BlendIndices;
		public Vector4 BlendWeights;

		public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
			new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
			new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
			new VertexElement(24, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
			new VertexElement(32, VertexElementFormat.Byte4, VertexElementUsage.BlendIndices, 0),
			new VertexElement(36, VertexElementFormat.Vector4, VertexElementUsage.BlendWeight, 0));

		/// <summary>
		/// Every vertex returns the same static declaration.
		/// </summary>
		VertexDeclaration IVertexType.VertexDeclaration { get { return VertexDeclaration; } }
	}
}

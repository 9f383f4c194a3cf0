/*
 * A 36-byte GPU vertex. Pack = 1 keeps the fields in declaration order with no padding, so they
 * sit at the offsets that VertexDeclaration lists: 0, 12, 24 and 32.
 */
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	//! A model vertex with a colour (k3d format "PNTC").
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct VertexPositionNormalTextureColor : IVertexType
	{
		public Vector3 Position;
		public Vector3 Normal;
		public Vector2 TextureCoordinate;
		public Color Color;

		public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
			new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
			new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
			new VertexElement(24, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
			new VertexElement(32, VertexElementFormat.Color, VertexElementUsage.Color, 0));

		/// <summary>
		/// The interface member returns the shared static declaration, so every vertex hands the
		/// graphics API the same object.
		/// </summary>
		VertexDeclaration IVertexType.VertexDeclaration { get { return VertexDeclaration; } }
	}
}

/*
 * Defines a rail position as a path, a node index and a percentage along that node, and a quad
 * batch contract: initialize with an effect and batch size, then begin with a device and matrices,
 * and end.
 */
using Microsoft.Xna.Framework;
using System.Diagnostics;

namespace TordeNo
{
	[DebuggerDisplay("{path.name} {pathNode} {nodePercentage}")]
	public struct RailPosition
	{
		public RailPath path;
		public int pathNode;
		public float nodePercentage;
	}
}

namespace Snippets
{
	public interface IQuadBatch
	{
		void initialize(Microsoft.Xna.Framework.Graphics.Effect eff, int quadsPerBatch);
		void begin(Microsoft.Xna.Framework.Graphics.GraphicsDevice gd, ref Matrix projection, ref Matrix view, Matrix world);
		void end(Microsoft.Xna.Framework.Graphics.GraphicsDevice gd);

		Microsoft.Xna.Framework.Graphics.Texture2D getTexture();
		void setTexture(Microsoft.Xna.Framework.Graphics.Texture2D texture);
	}
}

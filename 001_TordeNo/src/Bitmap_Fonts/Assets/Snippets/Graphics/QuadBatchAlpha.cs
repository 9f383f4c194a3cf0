/*
 * Collects textured, colored vertices in a fixed-size array and draws them as triangle lists with
 * an AlphaTestEffect. A caller sets the texture and calls begin, which loads the matrices and
 * stores the device. It then adds vertices, four per quad through addVertex or three per triangle
 * through addVertexForTriangle, and calls end to draw the rest. When the array fills, an add call
 * draws it with the device stored by begin and restarts at index zero. getAsVertexBuffer can
 * instead copy the pending vertices into a vertex buffer.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	/// <summary>
	/// An optimized batch for alpha texturing.
	/// </summary>
	public class QuadBatchAlpha : IQuadBatch
	{
		/// <summary>
		/// Capacity in vertices; each quad takes six, so quads never straddle a flush.
		/// </summary>
		private int bufferSize = 0; // 6 verticies for each...
		private VertexPositionColorTexture[] vertex;

		private int currentVertex = 0;

		// Cached variables...
		private GraphicsDevice device;
		private AlphaTestEffect effect;
		private Texture2D cachedEffectTexture;
		private SamplerState samplerState;

		/// <summary>
		/// How many vertices of the quad being built have arrived; it goes back to zero when the
		/// fourth one comes in.
		/// </summary>
		private int quadVertexCount = 0;

		public QuadBatchAlpha()
		{
		}

		public QuadBatchAlpha(GraphicsDevice gd, AlphaTestEffect be, int quadsPerBatch = 256, SamplerState _samplerState = null)
		{
			initialize(be, quadsPerBatch);

			this.samplerState = _samplerState;
		}

		public void initialize(Effect eff, int quadsPerBatch)
		{
			bufferSize = quadsPerBatch * 6;
			effect = eff as AlphaTestEffect;
			cachedEffectTexture = effect.Texture;

			vertex = new VertexPositionColorTexture[bufferSize];

			currentVertex = 0;
		}

		public void setSamplerState(SamplerState ss)
		{
			samplerState = ss;
		}

		public void setTexture(Texture2D texture)
		{
			effect.Texture = texture;
			cachedEffectTexture = texture;
		}

		public Texture2D getTexture()
		{
			return cachedEffectTexture;
		}

		public void addVertex(Vector3 pos, Vector2 texCoord, Color color)
		{
			vertex[currentVertex].Color = color;
			vertex[currentVertex].Position = pos;
			vertex[currentVertex].TextureCoordinate = texCoord;

			currentVertex++;

			quadVertexCount++;

			// Adding two more verticies to complete this quad.
			if (quadVertexCount == 4)
			{
				// Append copies of the quad's first and third corners, so corners v0..v3 give
				// triangles (v0,v1,v2) and (v3,v0,v2) in six entries.
				vertex[currentVertex] = vertex[currentVertex - 4];
				vertex[currentVertex + 1] = vertex[currentVertex - 4 + 2];
				currentVertex += 2;

				quadVertexCount = 0;
			}

			// Flushing, and returning
			if (currentVertex >= bufferSize)
			{
				flush(device);
				return;
			}
		}

		public void addVertexForTriangle(Vector3 pos, Vector2 texCoord, Color color)
		{
			vertex[currentVertex].Color = color;
			vertex[currentVertex].Position = pos;
			vertex[currentVertex].TextureCoordinate = texCoord;

			currentVertex++;

			if (currentVertex >= bufferSize)
			{
				// Flushing, and returning
				flush(device);
				return;
			}
		}

		public void begin(GraphicsDevice gd, ref Matrix projection, ref Matrix view, Matrix world)
		{
			effect.View = view;
			effect.Projection = projection;
			effect.World = world;

			device = gd;

			currentVertex = 0;
			quadVertexCount = 0;
		}

		private void flush(GraphicsDevice gd)
		{
			SamplerState oldSS = null;
			// nothing to do?
			if (currentVertex == 0)
				return;

			if (samplerState != null)
			{
				// Put the batch's sampler in slot 0 only for this draw, and restore the previous
				// one afterwards.
				oldSS = gd.SamplerStates[0];
				gd.SamplerStates[0] = samplerState;
			}

			// Draw!
			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{ // many or at least one pass
				pass.Apply();

				// The triangle count is currentVertex / 3; for example, 12 vertices from two quads
				// give 4 triangles.
				gd.DrawUserPrimitives(
					PrimitiveType.TriangleList,
					vertex,
					0,
					currentVertex / 3
				);
			}
			currentVertex = 0;

			if (oldSS != null)
			{
				gd.SamplerStates[0] = oldSS;
			}
		}

		public void end(GraphicsDevice gd)
		{
			// Flush the last bit.
			flush(gd);
		}

		public int getNumVertexs()
		{
			return currentVertex;
		}

		public VertexBuffer getAsVertexBuffer(GraphicsDevice gd, BufferUsage bufferUsage, out int nVertexs)
		{
			nVertexs = 0;
			if (currentVertex == 0)
				return null;

			var vb = new VertexBuffer(gd, typeof(VertexPositionColorTexture), currentVertex, bufferUsage);

			// Copy only the used part, so SetData gets an array of exactly currentVertex elements.
			VertexPositionColorTexture[] vp = new VertexPositionColorTexture[currentVertex];
			Array.Copy(vertex, vp, currentVertex);
			vb.SetData(vp);

			nVertexs = currentVertex;

			return vb;
		}
	}
}

/*
 * Collects quads into a vertex array, two triangles each, and draws them with every pass of the
 * effect's current technique. Callers set a texture, call begin with the matrices, feed corners
 * through addVertex in groups of four, then call end. A full array is drawn in the middle of a
 * batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	/// <summary>
	/// Batches textured, coloured quads (four addVertex calls each) for a BasicEffect.
	/// </summary>
	public class QuadBatch : IQuadBatch
	{
		private VertexPositionColorTexture[] vertex;
		private int currentVertex = 0;
		private int quadVertexCount = 0;

		private GraphicsDevice device;
		private Effect effect;
		private Texture2D texture;
		private SamplerState samplerState;

		public QuadBatch(Effect eff, int quadsPerBatch = 256, SamplerState _samplerState = null)
		{
			initialize(eff, quadsPerBatch);
			samplerState = _samplerState;
		}

		public void initialize(Effect eff, int quadsPerBatch)
		{
			effect = eff;
			BasicEffect be = eff as BasicEffect;
			if (be != null)
				texture = be.Texture;
			// Each quad takes six slots: its four corners plus two repeated ones, so the default
			// of 256 quads gives 1536 slots.
			vertex = new VertexPositionColorTexture[quadsPerBatch * 6];
			currentVertex = 0;
			quadVertexCount = 0;
		}

		public void setTexture(Texture2D tex)
		{
			texture = tex;
			BasicEffect be = effect as BasicEffect;
			if (be != null)
				be.Texture = tex;
		}

		public Texture2D getTexture()
		{
			return texture;
		}

		public void begin(GraphicsDevice gd, ref Matrix projection, ref Matrix view)
		{
			begin(gd, ref projection, ref view, Matrix.Identity);
		}

		public void begin(GraphicsDevice gd, ref Matrix projection, ref Matrix view, Matrix world)
		{
			IEffectMatrices m = effect as IEffectMatrices;
			if (m != null)
			{
				m.Projection = projection;
				m.View = view;
				m.World = world;
			}
			device = gd;
			currentVertex = 0;
			quadVertexCount = 0;
		}

		public void addVertex(Vector3 pos, Vector2 texCoord, Color color)
		{
			vertex[currentVertex].Position = pos;
			vertex[currentVertex].TextureCoordinate = texCoord;
			vertex[currentVertex].Color = color;
			currentVertex++;

			// The 4th corner closes the quad: add its second triangle.
			if (++quadVertexCount == 4)
			{
				// Corners a, b, c and d sit in slots 0 to 3, and slots 4 and 5 get a and c, so the
				// list reads as triangles abc and dac.
				vertex[currentVertex] = vertex[currentVertex - 4];
				vertex[currentVertex + 1] = vertex[currentVertex - 2];
				currentVertex += 2;
				quadVertexCount = 0;
				// The array length is a multiple of six, so it can only fill at the end of a quad;
				// flush uses the device that begin stored.
				if (currentVertex >= vertex.Length)
					flush(device);
			}
		}

		private void flush(GraphicsDevice gd)
		{
			if (currentVertex == 0)
				return;

			SamplerState oldSS = null;
			if (samplerState != null)
			{
				// The batch's own sampler replaces slot 0 only for this draw, and the previous one
				// is put back afterwards.
				oldSS = gd.SamplerStates[0];
				gd.SamplerStates[0] = samplerState;
			}

			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				pass.Apply();
				// currentVertex is a multiple of six here, so each three vertices make one
				// triangle.
				gd.DrawUserPrimitives(PrimitiveType.TriangleList, vertex, 0, currentVertex / 3);
			}
			currentVertex = 0;

			if (oldSS != null)
				gd.SamplerStates[0] = oldSS;
		}

		public void end(GraphicsDevice gd)
		{
			flush(gd);
		}
	}
}

/*
 * Extends MultiTexturePack with one texture, one alpha-test effect and one quad batch for each
 * texture pack added here, so atlas entries can be drawn through the batch of the pack that holds
 * them. The three lists are kept in the same order as the base texturePackList, and getBatchFor
 * relies on that index match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
	public class XNAMultiTexturePack : MultiTexturePack
	{
		/// <summary>
		/// Entry i of each of these lists belongs to the pack added in the i-th call to
		/// addTexturePackWithTexture.
		/// </summary>
		List<Texture2D> textureList = new List<Texture2D>();
		List<AlphaTestEffect> effectList = new List<AlphaTestEffect>();
		List<QuadBatchAlpha> quadBatchList = new List<QuadBatchAlpha>();
		
		public void addTexturePackWithTexture(string fnTexturePack, string fnTexture)
		{
			var tex = Tools.safeLoadTexture2D(fnTexture);
			textureList.Add(tex);
			
			// getBatchFor pairs texturePackList[i] with quadBatchList[i], so each call has to grow
			// the two lists together.
			addTexturePack(fnTexturePack);
			
			var effect = new AlphaTestEffect(g.GraphicsDevice);
			effect.VertexColorEnabled = true;
			effect.Texture = tex;
			
			var batchF = new QuadBatchAlpha(g.GraphicsDevice, effect, 256);
			effectList.Add(effect);
			quadBatchList.Add(batchF);
		}
		
		/// <summary>
		/// Call before adding quads and pair with endBatches; each batch uses the camera matrices
		/// held in g at this moment.
		/// </summary>
		public void beginBatches()
		{
			foreach (var a in quadBatchList)
				if (a != null)
					a.begin(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity);
		}

		public void endBatches()
		{
			foreach (var a in quadBatchList)
				if (a != null)
					a.end(g.GraphicsDevice);
		}
		
		public QuadBatchAlpha getBatchFor(AtlasInfo info)
		{
			// Returns null when info's pack was never added through this class.
			int count = texturePackList.Count();
			for (int i = 0; i < count; i++)
			{
				if (texturePackList[i] == info.texturePack)
					return quadBatchList[i];
			}
			return null;
		}
	}
}

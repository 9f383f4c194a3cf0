using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	/// <summary>
	/// One quad batch per texture, made on demand by the factory, at most maxBatches of them.
	/// </summary>
	public class MultiQuadBatch<T> where T : IQuadBatch
	{
		private Func<T> factory;
		private int maxBatches;
		private List<T> batches = new List<T>();

		private GraphicsDevice device;
		private Matrix projection, view, world;
		private bool begun;

		public MultiQuadBatch(Func<T> factory, int maxBatches)
		{
			this.factory = factory;
			this.maxBatches = maxBatches;
		}

		public void begin(GraphicsDevice gd, ref Matrix projection, ref Matrix view, Matrix world)
		{
			device = gd;
			this.projection = projection;
			this.view = view;
			this.world = world;
			begun = true;
			foreach (T b in batches)
				b.begin(gd, ref this.projection, ref this.view, world);
		}

		//! The batch drawing that texture; when all are taken, the oldest is flushed and reused.
		public T getBatch(Texture2D tex)
		{
			foreach (T b in batches)
				if (b.getTexture() == tex)
					return b;

			T batch;
			if (batches.Count < maxBatches)
			{
				batch = factory();
				batches.Add(batch);
			}
			else
			{
				batch = batches[0];
				batches.RemoveAt(0);
				batches.Add(batch);
				if (begun)
					batch.end(device);
			}
			batch.setTexture(tex);
			if (begun)
				batch.begin(device, ref projection, ref view, world);
			return batch;
		}

		public void end(GraphicsDevice gd)
		{
			foreach (T b in batches)
				b.end(gd);
			begun = false;
		}
	}
}

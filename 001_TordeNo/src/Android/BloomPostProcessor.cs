using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets.PostProcessors
{
	//! How strong the glow is.
	public class BloomSettings
	{
		public string name;
		//! Brightness (0..1) below which nothing glows.
		public float threshold;
		//! Blur spread, in pixels of the reduced image.
		public float blurAmount;
		//! Strengths (0..1) of the glow and of the scene under it.
		public float bloomIntensity, baseIntensity;

		public BloomSettings(string name, float threshold, float blurAmount, float bloomIntensity, float baseIntensity)
		{
			this.name = name;
			this.threshold = threshold;
			this.blurAmount = blurAmount;
			this.bloomIntensity = bloomIntensity;
			this.baseIntensity = baseIntensity;
		}

		public static readonly BloomSettings[] PresetSettings =
		{
			new BloomSettings("default", 0.3f, 2f, 0.8f, 1f),
			new BloomSettings("soft", 0.1f, 3f, 0.6f, 1f),
			new BloomSettings("subtle", 0.5f, 1.5f, 0.5f, 1f),
			new BloomSettings("blurry", 0f, 3f, 0.3f, 0.8f),
		};

		public static BloomSettings getSettingByName(string name)
		{
			return PresetSettings.FirstOrDefault(s => s.name == name) ?? PresetSettings[0];
		}
	}

	//! Glow around the bright parts of the frame, done with SpriteBatch passes only (no effect files).
	/*!
		The frame is drawn into a render target; its reduced copy, less the threshold, is blurred
		by adding shifted copies, and added over the frame.
	*/
	public class BloomPostProcessor
	{
		public BloomSettings Settings = BloomSettings.PresetSettings[0];

		RenderTarget2D scene, bright, blur;
		SpriteBatch batch;

		static readonly BlendState add = new BlendState
		{
			ColorSourceBlend = Blend.One, AlphaSourceBlend = Blend.One,
			ColorDestinationBlend = Blend.One, AlphaDestinationBlend = Blend.One
		};
		static readonly BlendState subtract = new BlendState
		{
			ColorBlendFunction = BlendFunction.ReverseSubtract,
			ColorSourceBlend = Blend.One, ColorDestinationBlend = Blend.One,
			AlphaSourceBlend = Blend.Zero, AlphaDestinationBlend = Blend.One
		};

		//! lowQuality blurs a quarter-size copy instead of a half-size one.
		public void Initialize(GraphicsDevice gd, ContentManager content, bool lowQuality)
		{
			if (scene != null)
			{
				scene.Dispose();
				bright.Dispose();
				blur.Dispose();
			}
			int w = gd.Viewport.Width, h = gd.Viewport.Height, div = lowQuality ? 4 : 2;
			scene = new RenderTarget2D(gd, w, h, false, SurfaceFormat.Color, DepthFormat.Depth24);
			bright = new RenderTarget2D(gd, w / div, h / div);
			blur = new RenderTarget2D(gd, w / div, h / div);
			if (batch == null)
				batch = new SpriteBatch(gd);
		}

		public Vector2 getMainRenderTargetSize()
		{
			return scene == null ? Vector2.Zero : new Vector2(scene.Width, scene.Height);
		}

		public void BeginDraw(GraphicsDevice gd)
		{
			gd.SetRenderTarget(scene);
		}

		public void Draw(GraphicsDevice gd)
		{
			float t = Settings.threshold;
			gd.SetRenderTarget(bright);
			batch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp, null, null);
			batch.Draw(scene, bright.Bounds, Color.White);
			batch.End();
			batch.Begin(SpriteSortMode.Deferred, subtract);
			RectangleDrawer.draw(batch, bright.Bounds, new Color(t, t, t));
			batch.End();

			blurPass(gd, bright, blur, Vector2.UnitX * Settings.blurAmount);
			blurPass(gd, blur, bright, Vector2.UnitY * Settings.blurAmount);

			gd.SetRenderTarget(null);
			Rectangle screen = new Rectangle(0, 0, scene.Width, scene.Height);
			float b = Settings.baseIntensity;
			batch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);
			batch.Draw(scene, screen, new Color(b, b, b));
			batch.End();
			batch.Begin(SpriteSortMode.Deferred, add, SamplerState.LinearClamp, null, null);
			batch.Draw(bright, screen, Color.White * Settings.bloomIntensity);
			batch.End();
		}

		//! Five copies of src, shifted by -2..2 steps, added into dst.
		void blurPass(GraphicsDevice gd, RenderTarget2D src, RenderTarget2D dst, Vector2 step)
		{
			gd.SetRenderTarget(dst);
			gd.Clear(Color.Black);
			batch.Begin(SpriteSortMode.Deferred, add, SamplerState.LinearClamp, null, null);
			for (int i = -2; i <= 2; i++)
				batch.Draw(src, step * i, Color.White * 0.2f);
			batch.End();
		}
	}
}

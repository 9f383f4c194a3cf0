/*
 * Provides the game base class: it fills the global g state, hands every lifecycle event to
 * g.mainFSM, and shields Update and Draw from exceptions. The constructor runs platform thread
 * setup, the preConstructor hook, preInitialize, graphics setup, FSM creation, the postConstructor
 * hook and back button registration, in that order. Each Update refreshes g.tordeNoTime and calls
 * the FSM's Update. Draw first points the GUI transform at the full viewport and then calls Draw2,
 * which does the same for drawing. The two letterbox helpers call Draw2 into an offscreen target
 * and scale the result onto the screen.
 */
#pragma warning disable 1591  

using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo
{
    public class BaseXNAMain : Game
     {		
		/// <summary>
		/// Set by the DeviceReset event and consumed at the start of the next Draw2, which then
		/// forwards the reset to the FSM.
		/// </summary>
		private bool deviceResetFlag;
		/// <summary>
		/// Counts exceptions caught in both Update and Draw for the whole run and is never reset.
		/// Crashes one to three are reported and swallowed; the fourth exits and rethrows.
		/// </summary>
		private int crashCount;
        public GameTime xnaGameTime; 
        public int activations;
		/// <summary>
		/// Holds milliseconds from g.tordeNoTime at the most recent activation.
		/// </summary>
		public int lastActivationTimestamp;
        /// <summary>
        /// Kept between frames; letterboxRenderHelper recreates it only when it is missing,
        /// disposed or the wrong size.
        /// </summary>
        protected RenderTarget2D rt2dLetterbox;

		virtual public void preConstructor() {}
		virtual public void postConstructor() {}
        virtual public void OnGameCrash(System.Exception e) {}
		virtual public bool areControlsLocked() {return false;}

		/// <summary>
		/// Write-only property. It passes the inverted value to the back button handler, which only
		/// exists at the end of the constructor, so it cannot be set from preConstructor or
		/// postConstructor.
		/// </summary>
		public bool BackButtonActionQuitsGame 
		{
			set 
			{
				platformBackButtonHandler.setHandledValue (!value);
			}
		}

		Snippets.PlatformBackButtonHandler platformBackButtonHandler;

        public BaseXNAMain()
        {
            // Runs before any hook so that subclasses can use the thread tools inside
            // preConstructor.
            Snippets.PlatformThreadTools.initialize();
            preConstructor();

            Initialization.preInitialize();

            g.graphics = new GraphicsDeviceManager(this);
            g.graphics.PreferMultiSampling = false;    //MultiSampling is extremely slow and produces no visual gain

            Content.RootDirectory = "Content";
            // With a variable time step, Update and Draw run once per presented frame;
            // TargetElapsedTime only applies when IsFixedTimeStep is true.
            IsFixedTimeStep = false;
            TargetElapsedTime = System.TimeSpan.FromSeconds(1.0f / 60.0f);

            g.graphics.DeviceReset += OnDeviceReset;

            // The exit callback calls OnExiting directly so the FSM's OnExiting runs. It then
            // waits 500 ms before Exit closes the game.
            g.mainFSM = new MainFSM(
                 () =>
                 {
                    OnExiting(this, null);
                    Snippets.cpp.sleep(500);
                    Exit();
                  }
            );

            postConstructor();
            // Created after postConstructor and registered as a service so that other components
            // can find it through Services.
            platformBackButtonHandler = new Snippets.PlatformBackButtonHandler();
            Services.AddService(typeof(Snippets.IPlatformBackButton), platformBackButtonHandler);
            g.graphics.ApplyChanges();
        }


        protected override void Initialize()
        {
			// The device and content manager are copied into g before the FSM initializes, so FSM
			// code can reach them through g.
			g.GraphicsDevice = GraphicsDevice;
            g.Content = Content;
            
            g.mainFSM.Initialize();

            // The base Initialize calls LoadContent, so the FSM's Initialize always runs before
            // its LoadContent.
            base.Initialize();
        }


        protected override void LoadContent()
        {
            g.mainFSM.LoadContent();
        }


        protected override void UnloadContent()
        {
        }

        public void OnDeviceReset(Object sender, EventArgs e)
        {
            deviceResetFlag = true;
        }

        protected override void OnActivated(Object sender, EventArgs args)
        {
            activations++;
			lastActivationTimestamp = g.tordeNoTime.totalMilis;

            // The null check allows for activation before the constructor has created the FSM.
            if (g.mainFSM != null) 
			{
				g.mainFSM.OnActivated();
			}

            // The hello message and the ad counter reset happen at most once per 180 minutes of
            // wall-clock time, checked on each activation.
            if (System.DateTime.Now.Subtract(g.sentHelloTimestamp).TotalMinutes > 180)
            {
                g.sentHelloTimestamp = System.DateTime.Now;
                Networking.NetSend.hello();

                if (g.intAdManager != null)
                    g.intAdManager.resetAdvertCounters();
            }

            base.OnActivated(sender, args);
        }


        protected override void OnDeactivated(Object sender, EventArgs args)
        {
			g.mainFSM.OnDeactivated();

            base.OnDeactivated(sender, args);
        }


        protected override void OnExiting(Object sender, ExitingEventArgs args)
        {
            g.mainFSM.OnExiting();

            base.OnExiting(sender, args);
        }

        protected override void Update(GameTime gameTime)
		{
			try
			{
                Update2(gameTime);
			}
			catch (Exception e)
			{	
				// Counting happens before reporting, so the crash report and OnGameCrash run for
				// every failure, including the fatal fourth one.
				crashCount++;
                Snippets.CrashReportHelper.reportUnhandledException(e);
				OnGameCrash(e);

				if (crashCount > 3)
				{
					g.mainFSM.Exit();
					// A bare throw keeps the original stack trace after the FSM has been told to
					// exit.
					throw;
				}
			}
		}

		protected override void Draw(GameTime gameTime)
		{
            // Sets the GUI transform for the full viewport; the letterbox helpers override it with
            // their own destination rectangle before they call Draw2.
            Snippets.CoordConv.setGUITransformationParameters(g.guiWidth, g.guiHeight, new Rectangle(0, 0, g.GraphicsDevice.Viewport.Width, g.GraphicsDevice.Viewport.Height));

			try
			{
                Draw2(gameTime);
			}
			catch (Exception e)
			{	
				crashCount++;
                Snippets.CrashReportHelper.reportUnhandledException(e);
				OnGameCrash(e);
				if (crashCount > 3)
				{
					g.mainFSM.Exit();
					throw;
				}
			}

            base.Draw(gameTime);
        }

        void Update2(GameTime gameTime)
        {
            xnaGameTime = gameTime;
            // Update passes true as the third argument; Draw2 leaves it at its default.
            g.tordeNoTime.getDataFromTimespans(gameTime.ElapsedGameTime, gameTime.TotalGameTime,true);
            g.mainFSM.Update(g.tordeNoTime);

            base.Update(gameTime);
        }

        protected void Draw2(GameTime gameTime)
        {
            xnaGameTime = gameTime;
            // A pending device reset is handled before the FSM draws, so the FSM can rebuild its
            // resources for this frame.
            if(deviceResetFlag)
            {
                deviceResetFlag = false;
                g.mainFSM.OnDeviceReset();
            }

            g.tordeNoTime.getDataFromTimespans(gameTime.ElapsedGameTime, gameTime.TotalGameTime);
            g.mainFSM.Draw(g.tordeNoTime);

            // When controls are locked, a black rectangle with alpha 192 of 255 (about 75%
            // opacity) is drawn over the whole GUI area after the FSM has drawn.
            if(areControlsLocked())
            {
                Snippets.Tools.beginGuiSpriteBatch(SpriteSortMode.Deferred, null, null, null, null, Vector2.Zero);
                Snippets.RectangleDrawer.draw(g.guiSpriteBatch, new Rectangle(0, 0, g.guiWidth, g.guiHeight), new Color(0,0,0,192));
                g.guiSpriteBatch.End();
            }

            base.Draw(gameTime);
        }

		/// <summary>
		/// If the viewport aspect ratio falls outside the allowed range, the game is drawn into a
		/// centred offscreen target over a stretched background; otherwise it draws straight to the
		/// screen. For example, a 1280x720 viewport (ratio 1.78) with a range of 0.5 to 0.75 is too
		/// wide, so the target is 720 high and 720*0.5 = 360 wide. A 480x1000 viewport (ratio 0.48)
		/// goes to the other branch and gives 480 x 480/0.75 = 640.
		/// </summary>
		protected void letterboxRenderHelper(GameTime gameTime, float minAspectRatio, float maxAspectRatio, Texture2D bgTex, Rectangle srcRect, Color clearColor, int spaceForTopAdvert = 0)
		{
            // A zero-width source rectangle means the whole background texture is used.
            if (srcRect.Width == 0 && bgTex != null)
            {
                srcRect = new Rectangle(0, 0, bgTex.Width, bgTex.Height);
            }

			// The two bounds are swapped so that the comparisons below can assume min <= max.
			if (maxAspectRatio < minAspectRatio) {Snippets.Tools.swap<float>(ref minAspectRatio, ref maxAspectRatio);}

			bool useLetterboxRender = false;
			int renderWidth, renderHeight;

			Viewport viewport = g.GraphicsDevice.Viewport;
			int w = viewport.Width;
            int h = viewport.Height;
            // The advert strip is removed from the usable height, and every destination Y below is
            // shifted down by it.
            h -= spaceForTopAdvert;

			float ar = (float)w / (float)h;

			if (ar < minAspectRatio || ar > maxAspectRatio) {useLetterboxRender = true;}

			if (useLetterboxRender) 
			{
				//cria rendertarget

				if (ar > maxAspectRatio) {
					renderHeight = h;
					renderWidth = (int)(renderHeight * minAspectRatio);
                    while (renderWidth % 4 != 0) renderWidth++;
				} else {
					renderWidth = w;
					renderHeight = (int)(renderWidth / maxAspectRatio);
				}

				// The target is only reallocated when the required size changes, which avoids
				// creating a new GPU resource each frame.
				if (rt2dLetterbox == null || rt2dLetterbox.IsDisposed || rt2dLetterbox.Width != renderWidth || rt2dLetterbox.Height != renderHeight)
				{
					if (rt2dLetterbox != null) rt2dLetterbox.Dispose();
					rt2dLetterbox = new RenderTarget2D(g.GraphicsDevice, renderWidth, renderHeight, false, SurfaceFormat.Color, DepthFormat.Depth24Stencil8);
				}

				//renderiza para textura intermédia
				int dstX = (w - rt2dLetterbox.Width) / 2;
                int dstY = (h - rt2dLetterbox.Height) / 2 + spaceForTopAdvert;
				// The GUI transform uses the on-screen destination rectangle, so GUI coordinates
				// map to where the target will appear.
				Snippets.CoordConv.setGUITransformationParameters(g.guiWidth, g.guiHeight, new Rectangle(dstX, dstY, rt2dLetterbox.Width, rt2dLetterbox.Height));
				g.GraphicsDevice.SetRenderTarget(rt2dLetterbox);
				Draw2(gameTime);

				//renderiza textura intermédia ao ecrã
				
                g.GraphicsDevice.SetRenderTarget(null);
                g.GraphicsDevice.Clear(clearColor);
				g.guiSpriteBatch.Begin();

                if (bgTex != null)
                {
                    // The background is stretched over the full width and the height left after
                    // the advert strip.
                    g.spriteBatch.Draw(bgTex, new Rectangle(0, 0, w, h), srcRect, Color.White);
                }

                Rectangle dst = new Rectangle(dstX, dstY, rt2dLetterbox.Width, rt2dLetterbox.Height);
                g.spriteBatch.Draw(rt2dLetterbox, dst, Color.White);
				g.spriteBatch.End ();
			} 
			else 
			{
				//continua a renderizar directo ao ecrã
                Snippets.CoordConv.setGUITransformationParameters(g.guiWidth, g.guiHeight, new Rectangle(0, spaceForTopAdvert, w, h));
				Draw2(gameTime);
			}
		}

        /// <summary>
        /// Draws into a fixed 480x800 target and scales it uniformly by the smaller axis ratio. A
        /// 1080x1920 viewport with no advert gives scaleW 2.25 and scaleH 2.4, so the scale is
        /// 2.25, the render size is 1080x1800, and the target is placed at (0, 60). The aspect
        /// ratio parameters are only swapped and are not used after that.
        /// </summary>
        protected void letterboxRenderHelperPixelArt(GameTime gameTime, float minAspectRatio, float maxAspectRatio, Texture2D bgTex, Rectangle srcRect, Color clearColor, int spaceForTopAdvert=0)
        {
            if (srcRect.Width == 0 && bgTex != null)
            {
                srcRect = new Rectangle(0, 0, bgTex.Width, bgTex.Height);
            }

            if (maxAspectRatio < minAspectRatio) { Snippets.Tools.swap<float>(ref minAspectRatio, ref maxAspectRatio); }

            // The target is created once at 480x800 and never resized; only the on-screen
            // destination rectangle changes with the viewport.
            if (rt2dLetterbox == null || rt2dLetterbox.IsDisposed)
            {
                rt2dLetterbox = new RenderTarget2D(g.GraphicsDevice, 480, 800);
            }

            int renderWidth, renderHeight, dstX, dstY;

            Viewport viewport = g.GraphicsDevice.Viewport;
            int w = viewport.Width;
            int h = viewport.Height - spaceForTopAdvert;

            float scaleW = w / 480f;
            float scaleH = h / 800f;
            float scale = System.Math.Min(scaleW, scaleH); //opcões são scaleW para barras pretas encima e scaleH em cada lado do ecrã

            renderWidth =  (int) System.Math.Round(480 * scale);
            renderHeight = (int) System.Math.Round(800 * scale);
            dstX = (w - renderWidth) / 2;
            dstY = (h - renderHeight) / 2 + spaceForTopAdvert;

            Snippets.CoordConv.setGUITransformationParameters(g.guiWidth, g.guiHeight, new Rectangle(dstX, dstY, renderWidth, renderHeight));
            g.GraphicsDevice.SetRenderTarget(rt2dLetterbox);
            Draw2(gameTime);

            g.GraphicsDevice.SetRenderTarget(null);
            g.GraphicsDevice.Clear(clearColor);
            g.guiSpriteBatch.Begin();

            if (bgTex != null)
            {
                g.spriteBatch.Draw(bgTex, new Rectangle(0, 0, w, h), srcRect, Color.White);
            }

            Rectangle dst = new Rectangle(dstX, dstY, renderWidth, renderHeight);
            g.spriteBatch.Draw(rt2dLetterbox, dst, Color.White);
            g.spriteBatch.End();
        }
    }
}

/*
 * Game class created by Activity1. Before construction it stores itself as the static instance and
 * registers file, gzip, texture and shader implementations with ServiceManager. After construction
 * it sets full-screen landscape without multisampling and a variable time step. On exit it runs
 * deactivation, stops music and closes the in-app manager before the base exit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Snippets;
using Microsoft.Xna.Framework.Input.Touch;

namespace TordeNo
{
    public class XNAMain : BaseXNAMain
	{	
		//Useful to change versions in a game.
		public const int gameVersion = 0;
		public static XNAMain instance = null;

		public override void preConstructor()
        {
			instance = this;
			ServiceManager.AddService<IFileIO>(new ImplFileIO());
			ServiceManager.AddService<IGZipTools>(new ImplGZipTools());
			ServiceManager.AddService<ITextureLoader>(new TextureLoader());
			ServiceManager.AddService< IShaderLoader >(new ShaderLoader());
		}

		public override void postConstructor()
		{
			g.graphics.PreferMultiSampling = false;
			g.graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
			g.graphics.IsFullScreen = true;

            // With a variable step, each Update and Draw pair runs once per frame, and the elapsed
            // time changes from frame to frame.
            IsFixedTimeStep = false;
            IsMouseVisible = true;
        }

		//----------------------------

		protected override void LoadContent()
		{
			base.LoadContent();
		}

		//----------------------------

		public static Microsoft.Xna.Framework.Game getGameComponent()
		{
			return instance;
		}

        //----------------------------

        public static string getGoogleTrackerID()
		{
			return "UA-00000000-0";
		}

		//----------------------------

		protected override void OnExiting(object sender, ExitingEventArgs args)
		{
			// Deactivation runs first, so exiting goes through the same deactivation handling.
			OnDeactivated(sender, args);
			Music.stopSong();
            g.inAppManager.close();

			base.OnExiting(sender, args);
		}

		//---------------------------
	}
}

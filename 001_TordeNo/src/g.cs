/*
 * Holds the program's global state as static fields of g, so any part of the program reaches the
 * platform handles, graphics objects, flow flags, stored data, the game being played and the
 * service managers as g.something, with nothing passed around. Fields with an initializer are
 * built when the class is first used. The rest start as null, zero or false and stay so until some
 * code assigns them, so they must not be read before that. A few members only forward: spriteBatch
 * and anonymousUserId read other fields on each access, and t and tUP look text up through Lang.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Snippets;
using Snippets.GamePads;

namespace TordeNo
{
	//! The game's global state, shared by every part of the program.
	static class g
	{
		// Platform
		public static Android.App.Activity activity;
		public static Android.Content.Res.AssetManager AndroidAssets;
		public static string packageVersion;
		public static string androidPackageName;
		public static float densityMultiplier = 1;
		public static PlatformInfo platformInfo = new PlatformInfo();
		public static string androidApplicationKey;
		/// <summary>
		/// Starts true.
		/// </summary>
		public static bool firstExecution = true;

		// Engine
		public static GraphicsDeviceManager graphics;
		public static GraphicsDevice GraphicsDevice;
		public static ContentManager Content;
		public static SpriteBatch guiSpriteBatch;
		public static SpriteBatch gameSpriteBatch;
		/// <summary>
		/// Reads guiSpriteBatch on every access, so it follows any reassignment of that field;
		/// gameSpriteBatch is never returned by it.
		/// </summary>
		public static SpriteBatch spriteBatch { get { return guiSpriteBatch; } }
		public static TordeNoTime tordeNoTime = new TordeNoTime();
		public static FramerateCalculator framerateCalculator = new FramerateCalculator();
		public static int screenWidth, screenHeight;
		/// <summary>
		/// The GUI size starts at 800 by 480, while screenWidth, screenHeight, gameWidth and
		/// gameHeight start at 0 until assigned.
		/// </summary>
		public static int guiWidth = 800, guiHeight = 480;
		public static int gameWidth, gameHeight;
		//! Screen pixels per playfield unit of the brick breaker's parts (MiniParticle).
		public static int scale = 1;
		public static int nFrames;

		// Program flow
		public static FSMStatus status;
		public static MainFSM mainFSM;
		public static GenericMenuManager menuManager = new GenericMenuManager();
		public static GameClass game;
		public static bool loadPassed;
		public static bool exitMode;
		public static bool gameIsDeactivated;
		public static bool pauseMode;
		public static bool backPressed;
		public static GenericGamePad pad;
		public static GestureType GestureType;
		public static Vector2 Delta;

		// Stored data
		public static GameConfig cfg = new GameConfig();
		public static GameProgress progress = new GameProgress();
		public static Stats stats = new Stats();
		/// <summary>
		/// Read from cfg on every access, so assigning a new GameConfig to g.cfg changes it too.
		/// </summary>
		public static string anonymousUserId { get { return cfg.anonymousUserId; } }
		public static DateTime sentHelloTimestamp;
		public static int minutesPlayedThisSession;
		public static bool askedToRateUsThisSession;
		public static bool sobRateUs;
		public static DateTime timestampLastAskForRate;

		// The game being played
		public static Partida partida = new Partida();
		public static Player player = new Player();
		public static Level level = new Level();
		public static GameCamera gameCamera = new GameCamera();
		public static DebugCamera debugCamera = new DebugCamera();
		public static int cameraMode;
		public static Matrix cameraViewMatrix, cameraProjectionMatrix, invertedCameraMatrix;
		public static float pickScreenTint;
		public static float fadeoutValue;
		public static bool lockControls, lockActionButton, lockTurn, lockHorizontalMovement, forceActionButton;
		public static bool unlockAll;
		public static bool dontUpdateProgress;
		public static float cashBonusCap = 500;
		public static float cashBonusDivider = 1;
		public static int reportModeStart;
		/// <summary>
		/// Five entries, all zero at start; an index outside 0 to 4 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static int[] maxLevelReached = new int[5];
		public static GameMode gameMode;
		/// <summary>
		/// Five entries, all zero at start.
		/// </summary>
		public static int[] lastLevelSelectedSR = new int[5];
		public static int lastLevelSelectedTA;
		public static int maxLevelReachedTimeAttack;
		public static RemoteConsole remoteConsole = new RemoteConsole(null, 0);

		// Multiplayer
		public static OnlineData online = new OnlineData();
		public static Multiplayer multiplayer;

		// Graphics and text
		public static GameTextures tex = new GameTextures();
		public static MenuImages img = new MenuImages();
		public static GameModels model = new GameModels();
		public static KFont4 defaultFont, menuFont, ingameFont, ingameBigFont;
		public static Song currentSong;
		public static Texture2D menuButton, menuMiniButtonOn;
		/// <summary>
		/// All four are null until assigned.
		/// </summary>
		public static string yes, no, YES, NO;
		public static List<string> logText = new List<string>();
		public static bool drawDebugLog;

		// Services
		public static BDLog playerLog;
		public static IGamesServices gamesServices;
		public static InAppWrapper inAppManager = new InAppWrapper();
		public static bool purchasingItem;
		public static AdvertManager3 dorrarenAdvertManager;
		public static IntAdManager intAdManager;
		public static AdmobRewards rewardsManager;
		public static OwnAdsManager ownAds = new OwnAdsManager();
		public static OwnAdsRenderer ownAdsControl;

		//! The text for that key in the current language (English where it lacks one).
		public static string t(string key)
		{
			return Lang.getText(key);
		}

		public static string tUP(string key)
		{
			// ToUpper uses the current culture's rules, so the same text can come out differently
			// on devices set to different languages.
			return t(key).ToUpper();
		}

		//! Keeps a line for the on-screen debug log.
		public static void log(string msg)
		{
			logText.Add(msg);
			if(logText.Count > 30)
				logText.RemoveAt(0);
		}
	}
}

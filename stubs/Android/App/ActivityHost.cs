// Stand-in for the Android system's part in running the app (the phone itself):
// it starts the activity marked MainLauncher = true, drives each activity's lifecycle in
// Android's order, runs StartActivity and RunOnUiThread, and takes the mouse as the touch screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Android.App
{
	public static class ActivityHost
	{
		static readonly Queue<Intent> pendingStarts = new Queue<Intent>();
		static readonly Queue<Action> uiActions = new Queue<Action>();
		static readonly List<Activity> running = new List<Activity>();
		static Assembly programAssembly;

		//! Intents without a component (browser, store): recorded, nothing is started.
		public static readonly List<Intent> externalIntents = new List<Intent>();

		internal static Assembly program => programAssembly ?? Assembly.GetEntryAssembly();

		//! The program's start: creates the MainLauncher activity and runs until the last activity ends.
		public static void start(Assembly program)
		{
			Stubs.GameServer.startIfLocal();
			// The app's personal folder, where the phone keeps its files ($HOME/Documents here).
			Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
			programAssembly = program;
			Type launcher = program.GetTypes().FirstOrDefault(t =>
				typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			if(launcher == null)
				throw new InvalidOperationException("No activity has MainLauncher = true");

			try
			{
				if(pendingStarts.Count == 0)	// else what was asked before the start (a notification tapped) starts the app
					startActivity(new Intent(null, launcher));
				runPendingStarts();
				while(running.Count > 0)
					finish(running[running.Count - 1]);
			}
			catch
			{
				// An exception that reaches the system ends the app, as on the phone.
				running.Clear();
				lock(pendingStarts)
					pendingStarts.Clear();
				lock(uiActions)
					uiActions.Clear();
				throw;
			}
		}

		internal static void startActivity(Intent intent)
		{
			if(intent.Component == null)
			{
				lock(externalIntents)
					externalIntents.Add(intent);
				return;
			}
			lock(pendingStarts)
				pendingStarts.Enqueue(intent);
		}

		internal static void runOnUiThread(Action action)
		{
			lock(uiActions)
				uiActions.Enqueue(action);
		}

		//! Creates and resumes each activity asked for, pausing the one in front.
		static void runPendingStarts()
		{
			while(true)
			{
				Intent intent;
				lock(pendingStarts)
				{
					if(pendingStarts.Count == 0)
						return;
					intent = pendingStarts.Dequeue();
				}

				Activity previous = running.LastOrDefault();
				previous?.pause();

				Activity activity = (Activity)Activator.CreateInstance(intent.Component);
				activity.Intent = intent;
				running.Add(activity);
				activity.create();
				if(!activity.IsFinishing)
					activity.resume();

				if(previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
					finish(previous);
			}
		}

		static void finish(Activity activity)
		{
			activity.pause();
			activity.stop();
			activity.destroy();
			running.Remove(activity);
		}

		//! Called when an activity shows its views: the game that it runs gets the host's frame hook.
		internal static void attachGame(Activity activity)
		{
			Game game = runningGame();
			if(game == null || game.Components.OfType<HostComponent>().Any())
				return;
			game.Components.Add(new HostComponent(game, activity));
		}

		internal static Game runningGame()
		{
			return typeof(Game).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null) as Game;
		}

		//! Runs inside the game loop: the activity is started and resumed before the first frame,
		//! and each frame runs what was posted to the UI thread and the activities started meanwhile.
		class HostComponent : GameComponent
		{
			readonly Activity activity;

			public HostComponent(Game game, Activity activity) : base(game)
			{
				this.activity = activity;
			}

			//! The touch screen: DesktopGL doesn't turn the mouse into touches (EnableMouseTouchPoint),
			//! so the left button is fed to the TouchPanel as one finger.
			static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
				null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);
			bool touching;

			public override void Initialize()
			{
				activity.resume();
				base.Initialize();
			}

			void feedTouch()
			{
				MouseState mouse = Mouse.GetState();
				bool down = mouse.LeftButton == ButtonState.Pressed;
				if(!down && !touching)
					return;
				TouchLocationState state = down ? (touching ? TouchLocationState.Moved : TouchLocationState.Pressed) : TouchLocationState.Released;
				touching = down;
				addTouchEvent.Invoke(null, new object[] { 1, state, new Vector2(mouse.X, mouse.Y) });
			}

			public override void Update(GameTime gameTime)
			{
				if(Game.IsActive)
					feedTouch();
				while(true)
				{
					Action action;
					lock(uiActions)
					{
						if(uiActions.Count == 0)
							break;
						action = uiActions.Dequeue();
					}
					action();
				}
				runPendingStarts();
			}
		}
	}
}

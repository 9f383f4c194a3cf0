using System;
using System.IO;
using System.Threading;
using TordeNo;

namespace TordeNo.Tests
{
	//! Runs the program from its start (the host stand-in, SplashScreen, Activity1, XNAMain) on
	//! the test's thread, in a fresh HOME, until a condition holds on the game's thread.
	static class ProgramRun
	{
		//! Finished games stay referenced: their finalizers would call GL on a display that is gone.
		static readonly System.Collections.Generic.List<object> finished = new System.Collections.Generic.List<object>();

		/// <summary>
		/// The process id keeps parallel test runs from sharing a folder.
		/// </summary>
		public static readonly string home = Path.Combine(Path.GetTempPath(), "tordeno-tests-" + Environment.ProcessId);

		static ProgramRun()
		{
			Directory.CreateDirectory(home);
			Environment.SetEnvironmentVariable("HOME", home);
			// The null driver of OpenAL Soft lets the game start without a sound device.
			Environment.SetEnvironmentVariable("ALSOFT_DRIVERS", "null");
			string server = Stubs.GameServer.start();
			Environment.SetEnvironmentVariable("TORDENO_SERVER", server);
			TordeNo.Networking.NetThread.serverAddress = server;
		}

		//! Empties the app's local folder, as on a new install.
		public static void clearStorage()
		{
			string personal = Path.Combine(home, "Documents");
			// On Unix, .NET's personal folder is HOME/Documents.
			if(Directory.Exists(personal))
				Directory.Delete(personal, true);
			g.cfg = new GameConfig();
			g.progress = new GameProgress();
			g.stats = new Stats();
		}

		//! The program's file and gzip services, as XNAMain registers them, over an empty personal
		//! folder, for tests that use storage without running the program.
		public static void useStorage()
		{
			clearStorage();
			Directory.CreateDirectory(Path.Combine(home, "Documents"));
			Snippets.ServiceManager.AddService<Snippets.IFileIO>(new Snippets.ImplFileIO());
			Snippets.ServiceManager.AddService<Snippets.IGZipTools>(new Snippets.ImplGZipTools());
			g.AndroidAssets = new Android.Content.Res.AssetManager();
		}

		//! Starts the program and closes its window once until() holds, or after timeoutSeconds.
		//! Each frame, step() runs on the game's thread first. Returns whether until() held.
		public static bool run(Func<bool> until, int timeoutSeconds = 60, Action step = null)
		{
			bool reached = false;
			DateTime deadline = DateTime.Now.AddSeconds(timeoutSeconds);
			bool stop = false;
			Thread watcher = new Thread(() =>
			{
				while(!stop)
				{
					Thread.Sleep(20);
					if(g.activity == null || XNAMain.instance == null)
						continue;
					// step() and until() run on the game's thread, between frames.
					g.activity.RunOnUiThread(() =>
					{
						// A post queued before stop was set must not run step() after Exit().
						if(stop)
							return;
						step?.Invoke();
						if(until())
							reached = true;
						if(reached || DateTime.Now > deadline)
						{
							stop = true;
							XNAMain.instance.Exit();
						}
					});
				}
			});
			// Both are cleared so that the watcher waits for this run's game, not the last one's.
			g.activity = null;
			XNAMain.instance = null;
			Snippets.MenuGenerator.RtUpdate(out string leftover);
			watcher.Start();
			try
			{
				// Returns only once the game has exited.
				Android.App.ActivityHost.start(typeof(XNAMain).Assembly);
			}
			finally
			{
				// Set here too, so the watcher ends even if the start throws.
				stop = true;
				watcher.Join();
				finished.Add(XNAMain.instance);
			}
			return reached;
		}
	}
}

// Stand-in for Android's Activity: the lifecycle is driven by ActivityHost in Android's order.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public class Activity : Context
	{
		bool started, resumed, created, destroyed;

		public Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }

		protected virtual void OnCreate(Bundle savedInstanceState) {}
		protected virtual void OnStart() {}
		protected virtual void OnResume() {}
		protected virtual void OnPause() {}
		protected virtual void OnStop() {}
		protected virtual void OnDestroy() {}
		protected virtual void OnSaveInstanceState(Bundle outState) {}
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) {}

		public Window Window { get; } = new Window();
		public IWindowManager WindowManager { get; } = new WindowManagerImpl();

		//! No activity here answers an intent without a component: it ends at once, cancelled.
		public void StartActivityForResult(Intent intent, int requestCode)
		{
			StartActivity(intent);
			if(intent.Component == null)
				RunOnUiThread(() => OnActivityResult(requestCode, Result.Canceled, null));
		}

		public void RunOnUiThread(Action action)
		{
			ActivityHost.runOnUiThread(action);
		}

		public void SetContentView(View view)
		{
			ActivityHost.attachGame(this);
		}

		/// <summary>
		/// Only sets IsFinishing in this stub; on Android, Finish also closes the activity, running
		/// OnPause, OnStop and OnDestroy.
		/// </summary>
		public void Finish()
		{
			IsFinishing = true;
		}

		internal void create()
		{
			created = true;
			OnCreate(null);
		}

		internal void resume()
		{
			if(!created || destroyed)
				return;
			if(!started)
			{
				started = true;
				OnStart();
			}
			if(!resumed)
			{
				resumed = true;
				OnResume();
			}
		}

		internal void pause()
		{
			if(resumed)
			{
				resumed = false;
				OnPause();
			}
		}

		internal void stop()
		{
			pause();
			if(started)
			{
				started = false;
				OnStop();
			}
		}

		internal void destroy()
		{
			stop();
			if(created && !destroyed)
			{
				destroyed = true;
				OnDestroy();
			}
		}
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1,
		FirstUser = 1
	}
}

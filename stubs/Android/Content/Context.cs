// Stand-in for Android's Context: the app's package, assets, resources, system services and StartActivity.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
	public class Context
	{
		public const string NotificationService = "notification";
		public const string AlarmService = "alarm";

		static readonly NotificationManager notificationManager = new NotificationManager();
		static readonly AlarmManager alarmManager = new AlarmManager();

		/// <summary>
		/// The program assembly's name stands in for the package name, which Android takes from the
		/// app's manifest.
		/// </summary>
		public string PackageName => ActivityHost.program.GetName().Name;
		public PackageManager PackageManager { get; } = new PackageManager();
		public Context ApplicationContext => Application.Context;
		public AssetManager Assets { get; } = new AssetManager();
		public Resources Resources { get; } = new Resources();
		public ContentResolver ContentResolver { get; } = new ContentResolver();

		public object GetSystemService(string name)
		{
			switch(name)
			{
				case NotificationService: return notificationManager;
				case AlarmService: return alarmManager;
				default: return null;
			}
		}

		//! The string resource's name in the program's Resource.String (there is no strings.xml here).
		public string GetString(int resId)
		{
			foreach(Assembly a in new[] { GetType().Assembly, ActivityHost.program })
			{
				FieldInfo field = a.GetTypes().Where(t => t.Name == "String" && t.DeclaringType?.Name == "Resource")
					.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
					.FirstOrDefault(f => f.IsLiteral && f.FieldType == typeof(int) && (int)f.GetRawConstantValue() == resId);
				if(field != null)
					return field.Name;
			}
			throw new Resources.NotFoundException("String resource ID #0x" + resId.ToString("x"));
		}

		public void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}

		public void StartActivity(Intent intent)
		{
			ActivityHost.startActivity(intent);
		}
	}
}

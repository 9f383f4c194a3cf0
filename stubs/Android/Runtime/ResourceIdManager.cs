// Stand-in for Xamarin's ResourceIdManager: runs the calling app's Resource.UpdateIdValues once.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		static readonly HashSet<Assembly> updated = new HashSet<Assembly>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateIdValues()
		{
			Assembly app = Assembly.GetCallingAssembly();
			lock(updated)
				if(!updated.Add(app))
					return;
			foreach(Type t in app.GetTypes())
				if(t.Name == "Resource" && !t.IsNested)
					t.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes)?.Invoke(null, null);
		}
	}
}

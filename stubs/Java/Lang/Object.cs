// Stand-in for Java.Lang.Object, the base of objects that Android calls back.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public class Object : IJavaObject, IDisposable
	{
		public void Dispose()
		{
		}
	}
}

// Stand-in for Xamarin's [IntentFilter] attribute: the actions a receiver answers.
using System;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public string[] Actions { get; }

		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}
	}
}

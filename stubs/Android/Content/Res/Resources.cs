// Stand-in for Android's Resources: the device's configuration.
using System;

namespace Android.Content.Res
{
	public class Resources
	{
		public Configuration Configuration { get; } = new Configuration();

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}
	}
}

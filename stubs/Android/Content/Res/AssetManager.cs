// Stand-in for Android's AssetManager: the app's assets are the files beside the program (e.g. Content/).
using System;
using System.IO;

namespace Android.Content.Res
{
	public class AssetManager
	{
		//! Throws FileNotFoundException for a missing asset, as Android does.
		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(AppContext.BaseDirectory, fileName));
		}
	}
}

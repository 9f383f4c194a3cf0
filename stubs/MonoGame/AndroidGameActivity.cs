// Stand-in for MonoGame's AndroidGameActivity: the activity that runs the game (ActivityHost hooks it in SetContentView).
using Android.App;

namespace Microsoft.Xna.Framework
{
	public class AndroidGameActivity : Activity
	{
	}
}

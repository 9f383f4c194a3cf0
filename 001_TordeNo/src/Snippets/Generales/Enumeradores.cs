using Microsoft.Xna.Framework;

namespace Snippets
{
	public enum SetAdConf
	{
		/// <summary>
		/// Activa los ads en el siguiente frame para que de tiempo a aplicarse luz, camara, accion
		/// </summary>
		Delayed,
		SetConfigurationImmediately
	}

	public enum PrintFlags
	{
		None = 0,
		Centered = 1,
		Colorize = 2,
		Alpha = 4,		
		RightAlign = 8,	
		Scale = 0x20,

		FixedFont = 64
	}

	public enum DorrarenModelFlags
	{
		None = 0,
		ManipulableMesh = 1,
		DontLoadEffects = 2,
		Dummy_TBD = 4,   
	}
}

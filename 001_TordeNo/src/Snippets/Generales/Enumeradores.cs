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

	/// <summary>
	/// Bit values meant for OR-combining; each alias below shares its target's bit, so testing
	/// either name matches both.
	/// </summary>
	public enum PrintFlags
	{
		None = 0,
		Centered = 1,
		Colorize = 2,
		Alpha = 4,		
		RightAlign = 8,	
		Scale = 0x20,

		FixedFont = 64,
		Middle = 0x80,
		BottomEdge = 0x100,
		UseNewlines = 0x200,
		Uppercase = 0x400,
		WithoutAccents = 0x800,
		SourceRectangle = 0x1000,
		useBuffers = 0x2000,

		// Other names for the same flags
		Center = Centered,
		CenterX = Centered,
		JustifyCenter = Centered,
		Right = RightAlign,
		RightEdge = RightAlign,
		VCentered = Middle,
		VCenter = Middle,
		CenterY = Middle,
		LastScaleAfterFlag = Scale
	}

	/// <summary>
	/// Also bit values, so options can be combined with OR.
	/// </summary>
	public enum DorrarenModelFlags
	{
		None = 0,
		ManipulableMesh = 1,
		DontLoadEffects = 2,
		Dummy_TBD = 4,   
	}
}

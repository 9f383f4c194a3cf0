namespace TordeNo
{
	//! First index of CharacterAnimations.anim (8 slots): the side of the character that is seen.
	public enum Orientation
	{
		Front,
		FrontRight,
		Right,
		BackRight,
		Back,
		BackLeft,
		Left,
		FrontLeft
	}
}

namespace TordeNo
{
	//! Second index of CharacterAnimations.anim (6 slots), in the order of Anim.
	public enum AnimationType
	{
		Idle,
		Walk,
		Die,
		BeHit,
		Attack,
		Fire
	}
}

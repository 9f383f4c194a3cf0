/*
 * Circling directions; the Walking and Running names reuse earlier values.
 */
namespace TordeNo
{
	public enum Circling
	{
		None,
		Left,
		Right,
		ApproachingLeft,
		ApproachingRight,
		WalkingLeft = Left,
		WalkingRight = Right,
		RunningLeft = ApproachingLeft,
		RunningRight = ApproachingRight
	}
}

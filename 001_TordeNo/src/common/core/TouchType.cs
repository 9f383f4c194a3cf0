/*
 * Roles a screen touch can take: gestures or on-screen buttons.
 */
namespace TordeNo
{
	public enum TouchType
	{
		None,
		Walk,
		Turn,
		Action,
		Fire,
		WalkBtn,
		WalkBackBtn,
		PickItemsBtn
	}
}

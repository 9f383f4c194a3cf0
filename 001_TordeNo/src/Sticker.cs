namespace TordeNo
{
	//! The picture stuck on a wall cell; the number is the region "NN.png" of tex/stickers/stickers.xml.
	public enum Sticker
	{
		None = -1,
		Door0 = 0,
		DoorYellowLock = 1,
		DoorBlueLock = 2,
		DoorRedLock = 3,
		Switch0Off = 4,
		Switch0On = 5,
		WallFrame0 = 6,
		WallFrame1 = 7,
		WallFrame2 = 8
	}
}

namespace TordeNo
{
	//! Values index player.ammoInfo.
	public enum AmmoType
	{
		None = -1,
		NormalBullet,
		EscopetaBullet,
		MissileBullet,
		CellBullet
	}
}

namespace TordeNo
{
	//! Values index player.hasWeapon, weaponDelayTime and MenuGfx.weapon.
	public enum WeaponType
	{
		None = -1,
		Axe,
		Gun,
		Escopeta,
		Metralleta,
		MissileLauncher,
		PlasmaWeapon,
		Escopeta1 = Escopeta,
		Missile = MissileLauncher,
		Bazuka = MissileLauncher,
		Railgun = PlasmaWeapon
	}
}

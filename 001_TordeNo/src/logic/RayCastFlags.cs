using System;

namespace TordeNo
{
	//! What a ray stops at besides walls (walls always stop it).
	[Flags]
	public enum RayCastFlags
	{
		WallsOnly = 0,
		CheckWalls = 1,
		CheckEnemies = 2,
		CheckHittableObjects = 4,
		CheckPlayer = 8,
		CheckTrooperEnemies = 16,

		RayWall = CheckWalls,
		RayCharacter = CheckEnemies | CheckPlayer,
		RayDoor = CheckHittableObjects,
		Player = CheckPlayer,
		Zombies = CheckEnemies,
		Solids = CheckWalls | CheckHittableObjects,
		ObjectsOnly = CheckHittableObjects
	}
}

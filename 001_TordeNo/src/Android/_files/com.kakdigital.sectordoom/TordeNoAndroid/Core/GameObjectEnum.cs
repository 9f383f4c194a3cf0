/*
 * Numbers object types in groups of ten: 0 is the player start; the 10s are enemies and their
 * generators; 20 is the hostage; the 30s are medipacks, armor and coins; the 40s are clips,
 * shells, rockets and Escopeta to MissileLauncher; the 50s are keys; the 60s are doors and walls;
 * the 70s are switches, triggers and stairs; the 80s run from Column0 to Barrel1; the 90s are
 * lights and candles. Because the files store these numbers, changing a value changes what
 * existing levels load.
 */
namespace TordeNo
{
    //! Object types as stored in the level files ("type" of each obj).
    public enum GameObjectEnum
    {
        PlayerStart = 0,

        Zombie0 = 10,
        Mummy0 = 11,
        Trooper0 = 12,
        Trooper1 = 13,
        Zombie0Generator = 14,
        Mummy0Generator = 15,

        Hostage0 = 20,

        MediPack1 = 30,
        MediPack10 = 31,
        MediPack25 = 32,
        Armor1 = 33,
        Armor2 = 34,
        ArmorTonic1 = 35,
        Coin1 = 36,

        Clip5 = 40,
        Clip25 = 41,
        Shell4 = 42,
        Shell20 = 43,
        Rocket1 = 44,
        Escopeta = 45,
        Metralleta = 46,
        MissileLauncher = 47,

        KeyYellow = 50,
        KeyBlue = 51,
        KeyRed = 52,

        UnlockedDoor = 60,
        SwitchLockedDoor0 = 61,
        KeyLockedDoor0 = 62,
        KeyLockedDoor1 = 63,
        KeyLockedDoor2 = 64,
        FakeUnlockedWall = 65,
        FakeLockedWall = 66,

        Switch = 70,
        FloorTrigger = 71,
        FloorSecret = 72,
        GameFlowControl = 73,
        StairsUp = 74,
        StairsDown = 75,

        Column0 = 80,
        Tree0 = 81,
        Estanteria = 82,
        Televisio = 83,
        WallFrame = 84,
        Barrel1 = 85,

        CeilingLight0 = 90,
        Candle1 = 91,
        Candle2 = 92,
        Candle3 = 93,
        Candle4 = 94
    }
}

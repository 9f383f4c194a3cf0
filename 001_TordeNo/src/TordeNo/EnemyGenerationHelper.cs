/*
 * Factory helpers that build enemies and hostages. Each one sets the type, puts the position and
 * initialPosition on the given point, sets the facing and starts the Idle animation. Zombies and
 * mummies get 40 hp times GTools.getEnemyHpMultiplier (a multiplier of 2 gives 80), while troopers
 * and hostages keep whatever hp their constructors set.
 */
namespace TordeNo
{
    using snippets_PCL;

    internal static class EnemyGenerationHelper
    {
        public static GenericEnemy createZombie0(Microsoft.Xna.Framework.Vector2 pos, Microsoft.Xna.Framework.Vector2 dir)
        {
            ZombieEnemy zombie = new ZombieEnemy();
            zombie.type = GameObjectEnum.Zombie0;
            
            zombie.initialPosition = zombie.position = pos;
            
            zombie.direction = dir;
            zombie.hp = 40 * GTools.getEnemyHpMultiplier();
            zombie.setAnimation(Anim.Idle);
            return zombie;
        }

        public static GenericEnemy createMummy0(Microsoft.Xna.Framework.Vector2 pos, Microsoft.Xna.Framework.Vector2 dir)
        {
            MummyEnemy mummy = new MummyEnemy();
            mummy.type = GameObjectEnum.Mummy0;
            mummy.setAnimation(Anim.Idle);
            mummy.initialPosition = mummy.position = pos;
            mummy.direction = dir;
            mummy.hp = 40 * GTools.getEnemyHpMultiplier();
            return mummy;
        }

        public static GenericEnemy createTrooper0(Microsoft.Xna.Framework.Vector2 pos, Microsoft.Xna.Framework.Vector2 dir)
        {
            // The trooper's type is passed to its constructor instead of being assigned afterward.
            TrooperEnemy trooper = new TrooperEnemy(GameObjectEnum.Trooper0);
            trooper.setAnimation(Anim.Idle);
            trooper.initialPosition = trooper.position = pos;
            
            trooper.direction = dir;
            return trooper;
        }

        public static GenericEnemy createTrooper1(Microsoft.Xna.Framework.Vector2 pos, Microsoft.Xna.Framework.Vector2 dir)
        {
            TrooperEnemy trooper = new TrooperEnemy(GameObjectEnum.Trooper1);
            trooper.setAnimation(Anim.Idle);
            trooper.initialPosition = trooper.position = pos;
            
            trooper.direction = dir;
            return trooper;
        }

        public static GenericEnemy createHostage0(Microsoft.Xna.Framework.Vector2 pos, Microsoft.Xna.Framework.Vector2 dir)
        {
            HostageEnemy hostage = new HostageEnemy();
            hostage.type = GameObjectEnum.Hostage0;
            hostage.setAnimation(Anim.Idle);
            hostage.initialPosition = hostage.position = pos;
            hostage.direction = dir;
            return hostage;
        }
    }
}

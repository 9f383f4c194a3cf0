/*
 * Keeps progress in arrays indexed by difficulty, then city, then level. A city's CityProgress
 * stays null until a setter creates it through getOrCreateCityProgress. Readers go through
 * getCityProgress, which also gives null for out-of-range indices, so unsaved cities read as 0
 * coins, 100 hp, 0 armor and 0 flags. loadInfoToPlayer copies a city's saved weapons and ammo onto
 * g.player. computeGameScore adds up the stars.
 */
using System;

namespace TordeNo
{
    //! What the player has achieved: each city's progress per difficulty, trophies and counters.
    public class GameProgress
    {
        public const int Difficulties = 5;
        public const int Cities = 6;
        public const int LevelsPerCity = 6;

        /// <summary>
        /// The constructor fills every slot, so difficulty[d] is not null on a new instance.
        /// </summary>
        public DifficultyProgress[] difficulty = new DifficultyProgress[Difficulties];
        public float[] trophyProgress = new float[64];

        public int zombiesKilled;
        public int mummiesKilled;
        public int troopersKilled;
        public int hostagesRescued;
        public int pickedCoins;
        public int cashConverted;

        public GameProgress()
        {
            for(int i = 0; i < difficulty.Length; i++)
                difficulty[i] = new DifficultyProgress();
        }

        //! The progress in that city, or null where nothing was saved yet.
        public CityProgress getCityProgress(int dif, int nCity)
        {
            // The city range comes from each difficulty's own _cityProgress length, not from
            // Cities.
            if(dif < 0 || dif >= difficulty.Length || nCity < 0 || nCity >= difficulty[dif]._cityProgress.Length)
                return null;
            return difficulty[dif]._cityProgress[nCity];
        }

        public void setCityProgress(int dif, int nCity, CityProgress cp)
        {
            // There is no range check here: an out-of-range dif or nCity throws
            // IndexOutOfRangeException.
            difficulty[dif]._cityProgress[nCity] = cp;
        }

        CityProgress getOrCreateCityProgress(int dif, int nCity)
        {
            CityProgress cp = getCityProgress(dif, nCity);
            if(cp == null)
            {
                cp = new CityProgress();
                setCityProgress(dif, nCity, cp);
            }
            return cp;
        }

        public int getCoins(int dif, int nCity)
        {
            CityProgress cp = getCityProgress(dif, nCity);
            return cp == null ? 0 : cp.coins;
        }

        public void setCoins(int dif, int nCity, int coins)
        {
            getOrCreateCityProgress(dif, nCity).coins = coins;
        }

        //! The health the player starts the next level of the city with: full where the city has none saved.
        public float getHP(int dif, int nCity)
        {
            CityProgress cp = getCityProgress(dif, nCity);
            // A saved hp of 0 or less also reads as unsaved; for example, hp -5 returns 100.
            return cp == null || cp.hp <= 0 ? 100 : cp.hp;
        }

        public float getArmor(int dif, int nCity)
        {
            CityProgress cp = getCityProgress(dif, nCity);
            return cp == null ? 0 : cp.armor;
        }

        public void setHpArmor(int dif, int nCity, float hp, float armor)
        {
            CityProgress cp = getOrCreateCityProgress(dif, nCity);
            cp.hp = hp;
            cp.armor = armor;
        }

        public int getLevelFlags(int dif, int nCity, int nLevel)
        {
            CityProgress cp = getCityProgress(dif, nCity);
            if(cp == null || nLevel < 0 || nLevel >= cp.flags.Length)
                return 0;
            return cp.flags[nLevel];
        }

        public void setLevelFlags(int dif, int nCity, int nLevel, int flags)
        {
            // Replaces the whole flag word, and nLevel is not range-checked. To add one LevelFlags
            // bit, OR it with getLevelFlags first.
            getOrCreateCityProgress(dif, nCity).flags[nLevel] = flags;
        }

        //! Gives the player the weapons and ammo kept for the city.
        public void loadInfoToPlayer(int dif, int nCity)
        {
            CityProgress cp = getCityProgress(dif, nCity);
            if(cp == null)
                return;
            // Only indices that exist in both arrays are copied, so player weapons beyond the
            // saved array keep their current values.
            for(int i = 0; i < cp.hasWeapon.Length && i < g.player.hasWeapon.Length; i++)
                g.player.hasWeapon[i] = cp.hasWeapon[i];
            for(int i = 0; i < cp.ammoAmmount.Length && i < g.player.ammoInfo.Length; i++)
                if(g.player.ammoInfo[i] != null)
                    g.player.ammoInfo[i].amount = cp.ammoAmmount[i];
        }

        //! Stars won: the best of each level over the difficulties, against all that can be won.
        public void computeGameScore(out float stars, out float maxStars)
        {
            stars = 0;
            // 6 cities × 6 levels × 5 = 180.
            maxStars = Cities * LevelsPerCity * 5;
            for(int c = 0; c < Cities; c++)
                for(int l = 0; l < LevelsPerCity; l++)
                {
                    float best = 0;
                    // Takes the best value over difficulties, not the sum: 3 stars on one
                    // difficulty and 5 on another add 5.
                    for(int d = 0; d < Difficulties; d++)
                    {
                        CityProgress cp = getCityProgress(d, c);
                        if(cp != null)
                            best = Math.Max(best, cp.stars[l]);
                    }
                    stars += best;
                }
        }
    }
}

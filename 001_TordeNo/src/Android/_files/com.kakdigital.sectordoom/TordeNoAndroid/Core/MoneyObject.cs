/*
 * Coin pickup that always succeeds: it credits moneyPlus coins, counts them toward the coin
 * trophy, adds the same amount to the online score and blinks the coin counter.
 */
using Snippets;

namespace TordeNo
{
    class MoneyObject : GameObject, IPickable
    {
        public int moneyPlus = 1;

        public bool pick(IngameLiveThing picker)
        {
            MoneyManager.receiveIngameCoins(moneyPlus);
            TrophyManager.updatePicks(TrophyType.Pick5000Coins, moneyPlus);

            Sound.playSfx(Sound.pickItem);
            g.pickScreenTint = 0.2f;

            g.partida.onlineScore += moneyPlus;

            IngameMenu.blinkCoins();

            return true;
        }
    }
}

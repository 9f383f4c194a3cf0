/*
 * Combines two coin pools with the cash currency. Spendable coins are the current match's coins
 * plus the progress coins saved for the current difficulty and city. spend takes coins from the
 * match first and takes any shortfall from the saved pool. It does not check the balance itself,
 * so callers use canSpend first.
 */
namespace TordeNo
{
    static class MoneyManager
    {
        /// <summary>
        /// Time in milliseconds of the last coin change, taken from the game clock.
        /// </summary>
        public static int lastCoinAmountChange = 0;

        public static bool canSpend(Price price)
        {
            int currCoins, currCash;

            currCoins = getTotalCoins();
            currCash = getTotalCash();

            // A price part of zero or less is never refused.
            if (price.coins > 0 && price.coins > currCoins)
            {
                return false;
            }

            if (price.cash > 0 && price.cash > currCash)
            {
                return false;
            }

            return true;
        }

        public static void spend(Price price)
        {
            lastCoinAmountChange = g.tordeNoTime.totalMilis;

            g.partida.coins -= price.coins;
            // Example: 30 match coins and a price of 50 leave −20. A saved pool of 100 then
            // becomes 80, and the match coins are reset to 0.
            if (g.partida.coins < 0)
            {
                int ingameDecrease = g.progress.getCoins(g.partida.dificultat, g.partida.nCity);
                ingameDecrease += g.partida.coins;
                g.progress.setCoins(g.partida.dificultat, g.partida.nCity, ingameDecrease);
                g.partida.coins = 0;
            }

            CurrencyManager.consumeCash(price.cash);
        }

        public static void receiveIngameCoins(int nCoins)
        {
            lastCoinAmountChange = g.tordeNoTime.totalMilis;

            g.partida.coins += nCoins;
        }

        public static int getTotalCoins()
        {
            return g.partida.coins + g.progress.getCoins(g.partida.dificultat, g.partida.nCity);
        }

        public static int getTotalCash()
        {
            return CurrencyManager.getRemainingCash();
        }
    }
}

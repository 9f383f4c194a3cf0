/*
 * Counts tokens that refill over time up to a maximum, adding tokenIncreaseAmount for every
 * minutesPerExtraToken minutes since reloadTime. Subclasses set the limits through setValues
 * inside configure, which the base constructor calls before any subclass constructor body runs.
 */
using System;

namespace Snippets
{
    public abstract class RespawnableTokenCounter
    {
        public int currentTokens;
        public DateTime reloadTime;
        private int maxTokens;
        private int minutesPerExtraToken;
        private int tokenIncreaseAmount;

        protected abstract void configure();

        public RespawnableTokenCounter()
        {
            configure();
        }

        protected void setValues(int initialValue, int maxValue, int minutesPerExtraToken, int tokenIncreaseAmount = 1)
        {
            this.minutesPerExtraToken = minutesPerExtraToken;
            this.tokenIncreaseAmount = tokenIncreaseAmount;
            this.maxTokens = maxValue;
            currentTokens = initialValue;
        }

        private void updateTokens()
        {
            // Catches up several refills at once: with 30 minutes per token and reloadTime 70
            // minutes ago, two tokens are added and reloadTime moves forward 60 minutes.
            while (currentTokens < maxTokens)
            {
                TimeSpan span = DateTime.Now.Subtract(reloadTime);

                if (span.TotalMinutes >= minutesPerExtraToken)
                {
                    reloadTime = reloadTime.Add(new TimeSpan(0, minutesPerExtraToken, 0));
                    currentTokens += tokenIncreaseAmount;
                }

                else
                    break;
            }
        }

        public TimeSpan getTimeToNextToken()
        {
            if (currentTokens >= maxTokens)
                return new TimeSpan(0);

            return (reloadTime + new TimeSpan(0, minutesPerExtraToken, 0)).Subtract(DateTime.Now);
        }

        public int getAvailableTokens()
        {
            updateTokens();
            return currentTokens;
        }

        public bool consumeToken()
        {
            if (currentTokens <= 0)
                return false;

            // The refill clock starts only when a full counter is first used. Below the maximum,
            // it keeps its earlier start time.
            if (currentTokens == maxTokens)         // Start absolute wait time only if we are maxed
                reloadTime = DateTime.Now;

            currentTokens--;

            return true;
        }
    }

}

/*
 * Reports whether a randomized period has elapsed on the shared g.tordeNoTime.totalMilis clock;
 * each period lasts miliPeriod plus a fresh random extra between 0 and randomizablePeriodTime.
 */
using Snippets;

namespace TordeNo
{
    public class TimerChecker
    {
        int lastValidCheck;
        int miliPeriod;
        int randomizablePeriodTime;
        int thisPeriodRand;

        public TimerChecker(int miliPeriod, int randomizablePeriodTime)
        {
            this.miliPeriod = miliPeriod;
            this.randomizablePeriodTime = randomizablePeriodTime;
            lastValidCheck = g.tordeNoTime.totalMilis;
            thisPeriodRand = cpp.randBetween(0, randomizablePeriodTime);
        }

        public bool check()
        {
            // Repeated calls within the same millisecond as the last success also return true.
            if (lastValidCheck == g.tordeNoTime.totalMilis)
                return true;
            if (g.tordeNoTime.totalMilis - lastValidCheck > miliPeriod + thisPeriodRand)
            {
                lastValidCheck = g.tordeNoTime.totalMilis;
                thisPeriodRand = cpp.randBetween(0, randomizablePeriodTime);
                return true;
            }
            return false;
        }
    }
}

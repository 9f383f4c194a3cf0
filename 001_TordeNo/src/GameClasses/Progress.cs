/*
 * Holds the animation indices as fixed integers 0 to 6 in Anim, and a plain Stats record with
 * minutes played, minutes last sent, offline and online game counts, and the kills left until the
 * next bonus, which starts at 60.
 */
namespace TordeNo
{
    public static class Anim
    {
        static public readonly int Idle = 0;
        static public readonly int Walk = 1;
        static public readonly int Die = 2;
        static public readonly int BeHit = 3;
        static public readonly int Attack = 4;
        static public readonly int Fire = 5;
        static public readonly int WalkIdle = 6;
    };

    public class Stats
    {
        public int minutesPlayed = 0;
        public int lastSentMinutesPlayed = 0;
        public int offlineGamesPlayed = 0;
        public int onlineGamesPlayed = 0;
        public int killsToNextBonus = 60; // para bonus
    }
}

/*
 * Tracks an estimate of server time: a parsed server timestamp is paired with the local
 * DateTime.Now of that moment, and reads add the local time elapsed since. Until a valid string
 * has been parsed, readers return local time. setServerTime overwrites the base, while
 * updateTimeIfNeeded only moves it forward.
 */
using System;
using Snippets;

namespace Snippets {
    public static class ServerTime {

        static bool initialized = false;
        static DateTime serverStartTime;
        static DateTime phoneRelativeStartTime;

        public static bool isServerTimeSet() {
            return initialized;
        }


        public static void setServerTime(string serverTime) {
            if(String.IsNullOrWhiteSpace(serverTime)) {
                return;
            }

            try {
                // Only the exact "yyyy-MM-dd HH:mm:ss" form parses; blank or unparsable input
                // returns early and keeps the earlier state.
                serverStartTime = DateTime.ParseExact(serverTime, "yyyy-MM-dd HH:mm:ss",
                                                        System.Globalization.CultureInfo.InvariantCulture);

            } catch {
                return;
            }
            
            phoneRelativeStartTime = DateTime.Now;
            initialized = true;
        }

        public static void updateTimeIfNeeded(string serverTime) {
            if(!initialized) {
                setServerTime(serverTime); // sets time if there is no time already
                return;
            }

            DateTime newTime;
            try {
                newTime = DateTime.ParseExact(serverTime, "yyyy-MM-dd HH:mm:ss",
                                                        System.Globalization.CultureInfo.InvariantCulture);
            } catch { 
                return;
            }

            var oldtime = getServerTime();
            // A timestamp earlier than the current estimate is ignored, so this method never moves
            // the estimate backward.
            if(newTime > oldtime) {
                serverStartTime = newTime;
                phoneRelativeStartTime = DateTime.Now;
            }
        }

        public static DateTime getServerTime() {
            if(!initialized) {
                return DateTime.Now;
            }

            TimeSpan elapsedTime = DateTime.Now.Subtract(phoneRelativeStartTime);

            var result = serverStartTime.Add(elapsedTime);

            return result;
        }

        public static string getServerTimeAsSQLString() {
            // The sum is computed first and replaced by local time when uninitialized; the output
            // uses slashes, "yyyy/MM/dd HH:mm:ss".
            TimeSpan elapsedTime = DateTime.Now.Subtract(phoneRelativeStartTime);
            DateTime result = serverStartTime.Add(elapsedTime);

            if(!initialized) {
                result = DateTime.Now;
            }

            return String.Format("{0:0000}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}",
                result.Year, result.Month, result.Day, result.Hour, result.Minute, result.Second);
        }


        public static int getSecondsSinceMidnight() {
            var t = getServerTime();

            // E.g. 01:02:03 gives 3600 + 120 + 3 = 3723.
            return t.Hour * 60 * 60 + t.Minute * 60 + t.Second;
        }
    }
}

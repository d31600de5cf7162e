/*
 * Turns a count of seconds into short time text in three styles: fixed hours, minutes and seconds;
 * only the non-zero parts; or the two largest units.
 */
using System;

namespace DorlaVia.Utils
{
    public class DateTimeHelper
    {
        public static string TimeToString(float seconds)
        {
            var t = TimeSpan.FromSeconds(seconds);
            // Hours is the hour part of the TimeSpan (0-23), so whole days are dropped: 90061
            // seconds prints "01h01m01", with no unit after the seconds.
            return string.Format("{0:D2}h{1:D2}m{2:D2}", t.Hours, t.Minutes, t.Seconds);
        }

        public static string TimeToStringReduct(double seconds)
        {
            var t = TimeSpan.FromSeconds(seconds);
            var res = string.Empty;

            // Zero parts are skipped, so 3661 seconds gives "1h1m1s" and 0 seconds gives an empty
            // string.
            if (t.Days > 0) res += string.Format("{0:D1}d", t.Days);
            if (t.Hours > 0) res += string.Format("{0:D1}h", t.Hours);
            if (t.Minutes > 0) res += string.Format("{0:D1}m", t.Minutes);
            if (t.Seconds > 0) res += string.Format("{0}s", t.Seconds);

            return res;
        }

        public static string TimeToStringHighest2(double seconds)
        {
            var t = TimeSpan.FromSeconds(seconds);

            // Returns at the first non-zero unit: 90061 seconds gives "1d01h", 3661 gives "1h01m"
            // and 45 gives "45s".
            if (t.Days > 0) return string.Format("{0:D1}d{1:D2}h", t.Days, t.Hours);
            if (t.Hours > 0) return string.Format("{0:D1}h{1:D2}m", t.Hours, t.Minutes);
            if (t.Minutes > 0) return string.Format("{0:D1}m{1:D2}s", t.Minutes, t.Seconds);

            return string.Format("{0}s", t.Seconds);
        }

        public static string TimeToStringHighest2(float seconds)
        {
            // Widens the float to double and reuses the double overload.
            return TimeToStringHighest2((double) seconds);
        }
    }
}

/*
 * Turns a non-negative count of seconds into zero-padded clock text, dropping the hour field when
 * it is zero; negative input gives an empty string.
 */
namespace Assets.External_Assets.Utils
{
    public class DateTimeHelper
    {
        public static string FormatTimeIntervalDigital(float secs)
        {
            if (secs < 0)
                return string.Empty;

            int hours = (int)secs / 3600; //Number of seconds in an hour
            int mins = ((int)(secs / 60f)) - hours * 60; //Number of seconds in a minute
            // Example: 3725.9 gives hours 1, mins 62 - 60 = 2 and sec 5 with the fraction cut off,
            // so "01:02:05"; 125 gives "02:05".
            int sec = (int)(secs - ((hours * 3600) + (mins * 60)));

            string sHours = hours + "";
            string sMins = mins + "";
            string sSec = sec + "";
            if (hours < 10)
                sHours = "0" + sHours;
            if (mins < 10)
                sMins = "0" + sMins;
            if (sec < 10)
                sSec = "0" + sSec;

            if (hours == 0)
                return sMins + ":" + sSec;
            else
                return sHours + ":" + sMins + ":" + sSec;
        }
    }
}

/*
 * Helpers for timers tied to the time of day in UTC.
 */
using System;

namespace Assets.Scripts.Core.Timer
{
	public class TimerUtils
	{
		public TimerUtils()
		{
		}

		/// <summary>
		/// Clamps hour to 0..24 and returns the seconds until that UTC hour, rolling over to the
		/// next day once it has passed. Example: at 22:00 with hour 6, the result is -22h+24h+6h =
		/// 8h = 28800 seconds.
		/// </summary>
		public static double GetExpirationDurationForUtcHour(int hour)
		{
			if (hour < 0)
			{
				hour = 0;
			} else if (hour > 24)
			{
				hour = 24;
			}

			TimeSpan time = DateTime.UtcNow.TimeOfDay;
			TimeSpan expirationDuration = TimeSpan.FromHours(hour);

			TimeSpan ts;
			// if passed trigger get next day trigger
			if (time.CompareTo(expirationDuration) > 0)
			{
				ts = time.Negate().Add(TimeSpan.FromHours(24)).Add(expirationDuration);
			} else
			{
				ts = expirationDuration.Subtract(time);
			}

			return ts.TotalSeconds;
		}
	}
}

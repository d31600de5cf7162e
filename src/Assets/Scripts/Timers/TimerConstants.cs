using UnityEngine;

namespace Assets.Scripts.Timers
{
	/// <summary>
	/// Timer constants in seconds.
	/// </summary>
	public class TimerConstants
	{
		public static int DiamondPriceForTimeSkip(int timeInSeconds)
		{
			int price = 0;
			int minutesTime = Mathf.CeilToInt(timeInSeconds / 60f);
			if (minutesTime >= 60)
			{
				int hours = minutesTime / 60;
				minutesTime -= hours * 60;
				price += hours * 10;
			}

			if (minutesTime >= 50)
				price += 8;
			else if (minutesTime >= 40)
				price += 6;
			else if (minutesTime >= 30)
				price += 5;
			else if (minutesTime >= 20)
				price += 4;
			else if (minutesTime >= 10)
				price += 3;
			else if (minutesTime >= 5)
				price += 2;
			else price += 1;

			return price;
		}

		public static int DiamondPriceForTimeSkip(double timeInSeconds)
		{
			return DiamondPriceForTimeSkip((int)timeInSeconds);
		}

		public static double TimeValueForVideoSkip(double timeInSeconds)
		{
			int timeInMinutes = (int)(timeInSeconds / 60);

			//1 hour or less
			if (timeInMinutes <= 60)
				return timeInSeconds;

			//More than 1 hour
			int hours = (timeInMinutes / 60);

			//19 h or more - 2 hours reduce
			if (hours > 18)
				return (double)2 * 60 * 60;

			//14-18 h - 1.5 hours reduce
			if (hours > 13)
				return (double)1.5 * 60 * 60;

			//11-13h - 1 hour reduce
			if (hours > 10)
				return (double)1 * 60 * 60;

			//6-10h - 45 minutes reduce
			if (hours > 5)
				return (double)0.75 * 60 * 60;

			//1-5h - 30 minutes reduce
			return 0.5 * 60 * 60;
		}

		
	}
}

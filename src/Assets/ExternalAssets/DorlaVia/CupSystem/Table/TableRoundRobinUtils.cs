using System.Collections.Generic;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table
{
	/// <summary>
	///     Static utils for generating round robin scheduling
	/// </summary>
	public class TableRoundRobinUtils
	{
		// ------------------------------------------------------------------------------------------------------------------------
		// PUBLIC METHODS
		// ------------------------------------------------------------------------------------------------------------------------

		/// <summary>
		///     Gets the couples of teams that must play against each other for a given round
		/// </summary>
		/// <param name="nOfPlayers">
		///     The number of players playing
		/// </param>
		/// <param name="round">
		///     The round number to generate
		/// </param>
		/// <returns>
		///     The list of couples that must play for the given round
		/// </returns>
		public static List<Couple> GetCouplesForRound(int nOfPlayers, int round)
		{
			int lastIdx = nOfPlayers - 1;
			int lastTeamIdx = lastIdx;

			if (round >= lastIdx)
			{
				return null;
			}

			List<Couple> couples = new List<Couple>();

			int startX = round;
			int startY = 0;

			AddOnDiagonal(startX, startY, lastTeamIdx, couples);

			startX = lastTeamIdx - 1;
			startY = round + 1;

			AddOnDiagonal(startX, startY, lastTeamIdx, couples);

			return couples;
		}

		// ------------------------------------------------------------------------------------------------------------------------
		// PRIVATE/PROTECTED METHODS
		// ------------------------------------------------------------------------------------------------------------------------

		private static void AddOnDiagonal(int startX, int startY, int lastTeamIdx, List<Couple> couples)
		{
			while (startX > startY)
			{
				couples.Add(new Couple(startY, startX));
				startY++;
				startX--;
			}

			if (startX == startY)
			{
				couples.Add(new Couple(startY, lastTeamIdx));
			}
		}

		/// <summary>
		///     Prints a list of couples
		/// </summary>
		/// <param name="couples">
		///     The couples
		/// </param>
		/// <returns>
		///     The printed string
		/// </returns>
		public static string CouplesToString(List<Couple> couples)
		{
			string s = string.Empty;
			if (couples == null)
			{
				return "null";
			}

			for (int i = 0; i < couples.Count; i++)
			{
				Couple c = couples[i];
				s += "(" + c.TeamA + "," + c.TeamB + ") ";
			}

			return s;
		}
	}
}

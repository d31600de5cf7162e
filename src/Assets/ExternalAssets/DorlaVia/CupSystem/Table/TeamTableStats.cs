/*
 * Plain record for one standings row: position, team id, win/draw/loss counts and goals.
 * TableSO.GetSortedTeamStatsByPoints fills one per team with a one-based Position. Points and goal
 * difference are computed on demand from these fields, not stored.
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table
{
	public class TeamTableStats
	{
		public int MatchesWon;
		public int MatchesLost;
		public int MatchesDraw;
		public int GoalsScored;
		public int GoalsReceived;
		public int Position;
		public string TeamID;

		// ------------------------------------------------------------------------------------------------------------------------
		// CONSTRUCTOR(S)
		// ------------------------------------------------------------------------------------------------------------------------

		public TeamTableStats(int position = 0, string teamID = "", int matchesWon = 0,
			int matchesDraw = 0, int matchesLost = 0, int goalsScored = 0, int goalsReceived = 0)
		{
			// Forwards to Init so an existing instance can be refilled the same way. Init takes
			// draws before losses.
			Init(position, teamID, matchesWon, matchesDraw, matchesLost, goalsScored, goalsReceived);
		}

		// ------------------------------------------------------------------------------------------------------------------------
		// PUBLIC METHODS
		// ------------------------------------------------------------------------------------------------------------------------

		public void Init(int position, string teamID, int matchesWon,
			int matchesDraw, int matchesLost, int goalsScored, int goalsReceived)
		{
			Position = position;
			TeamID = teamID;
			MatchesWon = matchesWon;
			MatchesDraw = matchesDraw;
			MatchesLost = matchesLost;
			GoalsScored = goalsScored;
			GoalsReceived = goalsReceived;
		}

		public int Points()
		{
			// Three points per win and one per draw, with no goal tie-break. For example, 4 wins
			// and 2 draws give 14.
			return MatchesWon * 3 + MatchesDraw;
		}

		public int GoalDifference()
		{
			// Can be negative: 10 scored and 12 received give -2.
			return GoalsScored - GoalsReceived;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Core.Saving;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table
{
	/// <summary>
	///     The Table ScriptableObject.
	/// </summary>
	public class TableSO : ASaveObject
	{
		// ------------------------------------------------------------------------------------------------------------------------
		// EXPOSED MEMBERS
		// ------------------------------------------------------------------------------------------------------------------------

		[SerializeField]
		private bool _initialized = false;

		[SerializeField]
		private int _nOfTeams;

		[SerializeField]
		private int _roundsToWin;

		[SerializeField]
		private int _minimumMatchesToWin;

		[SerializeField]
		private int _currentSeries;

		[SerializeField]
		private int _currentRound;

		[SerializeField]
		private string[] _teams;

		[SerializeField]
		private string _playerTeam;

		[SerializeField]
		private int _playerIndex;

		[SerializeField]
		private int[] _matchesWon;

		[SerializeField]
		private int[] _matchesDrew;

		[SerializeField]
		private int[] _matchesLost;

		[SerializeField]
		private int[] _goalsScored;

		[SerializeField]
		private int[] _goalsReceived;

		[SerializeField]
		private List<TwoTeamTableMatch> _lastRoundMatches;

		[SerializeField]
		private bool _tableEnded;

		[NonSerialized]
		private int[] _cachedSortedIndices;

		[NonSerialized]
		private string[] _cachedSortedTeams;

		// ------------------------------------------------------------------------------------------------------------------------
		// PROPERTIES
		// ------------------------------------------------------------------------------------------------------------------------

		public bool Initialized
		{
			get => _initialized;
			private set => _initialized = value;
		}

		public int NumberOfTeams
		{
			get => _nOfTeams;
			private set => _nOfTeams = value;
		}

		public int RoundsToWin
		{
			get => _roundsToWin;
			private set => _roundsToWin = value;
		}

		public int MinimumMatchesToWin
		{
			get => _minimumMatchesToWin;
			private set => _minimumMatchesToWin = value;
		}

		public int CurrentSeries
		{
			get => _currentSeries;
			private set => _currentSeries = value;
		}

		public int CurrentRound
		{
			get => _currentRound;
			private set => _currentRound = value;
		}

		public string PlayerTeam
		{
			get => _playerTeam;
			private set => _playerTeam = value;
		}

		public int PlayerIndex
		{
			get => _playerIndex;
			private set => _playerIndex = value;
		}

		public bool TableEnded
		{
			get => _tableEnded;
			private set => _tableEnded = value;
		}

		public strange.extensions.signal.impl.Signal<TableSO> OnChangeSignal => _onChangeSignal;
		private readonly strange.extensions.signal.impl.Signal<TableSO> _onChangeSignal = new strange.extensions.signal.impl.Signal<TableSO>();

		// ------------------------------------------------------------------------------------------------------------------------
		// PUBLIC METHODS
		// ------------------------------------------------------------------------------------------------------------------------

		/// <summary>
		///     Sets the fields back to their default values
		/// </summary>
		public override void WriteDefaults()
		{
			_initialized = false;
			_nOfTeams = 0;
			_roundsToWin = 0;
			_minimumMatchesToWin = 0;
			_currentSeries = 0;
			_currentRound = 0;
			_playerIndex = -1;
			_matchesWon = null;
			_matchesDrew = null;
			_matchesLost = null;
			_goalsScored = null;
			_goalsReceived = null;
			_lastRoundMatches = null;
			_tableEnded = false;
			_cachedSortedIndices = null;
			_cachedSortedTeams = null;
		}

		/// <summary>
		///     Calls to initialize all fields in the provided table SO.
		/// </summary>
		/// <param name="teams">
		///     The teams in the table
		/// </param>
		/// <param name="playerTeam">
		///     The team the player is playing
		/// </param>
		/// <param name="minimumMatchesToWin">
		///     The number of full series to play when the rounds are unlimited.
		/// </param>
		/// <param name="roundsToWin">
		///     The number of rounds to play. If -1 the table plays full round
		///     robin series
		/// </param>
		public void InitializeTable(string[] teams, string playerTeam, int minimumMatchesToWin, int roundsToWin = -1)
		{
			WriteDefaults();

			_teams = teams;
			_playerTeam = playerTeam;
			_playerIndex = Array.IndexOf(teams, playerTeam);
			_nOfTeams = _teams.Length;
			_minimumMatchesToWin = minimumMatchesToWin;
			_roundsToWin = roundsToWin;
			_tableEnded = false;

			_currentSeries = 0;
			_currentRound = 0;
			_matchesWon = ZeroFilledArray(_nOfTeams);
			_matchesDrew = ZeroFilledArray(_nOfTeams);
			_matchesLost = ZeroFilledArray(_nOfTeams);
			_goalsScored = ZeroFilledArray(_nOfTeams);
			_goalsReceived = ZeroFilledArray(_nOfTeams);
			InitializeMatches();

			_initialized = true;

			GetSortedTeamsByPoints(true);
			OnChangeSignal.Dispatch(this);
		}

		public int GetMatchesWon(int index)
		{
			if (!Initialized)
			{
				return 0;
			}

			if (index >= _nOfTeams)
			{
				return -1;
			}

			return _matchesWon[index];
		}

		public int GetMatchesDrew(int index)
		{
			if (!Initialized)
			{
				return 0;
			}

			if (index >= _nOfTeams)
			{
				return -1;
			}

			return _matchesDrew[index];
		}

		public int GetMatchesLost(int index)
		{
			if (!Initialized)
			{
				return 0;
			}

			if (index >= _nOfTeams)
			{
				return -1;
			}

			return _matchesLost[index];
		}

		public int GetGoalsScored(int index)
		{
			if (!Initialized)
			{
				return 0;
			}

			if (index >= _nOfTeams)
			{
				return -1;
			}

			return _goalsScored[index];
		}

		public int GetGoalsReceived(int index)
		{
			if (!Initialized)
			{
				return 0;
			}

			if (index >= _nOfTeams)
			{
				return -1;
			}

			return _goalsReceived[index];
		}

		public int GetGoalDifference(int index)
		{
			if (!Initialized)
			{
				return 0;
			}

			if (index >= _nOfTeams)
			{
				return -1;
			}

			return _goalsScored[index] - _goalsReceived[index];
		}

		public int GetPoints(int index)
		{
			if (!Initialized)
			{
				return 0;
			}

			if (index >= _nOfTeams)
			{
				return -1;
			}

			return _matchesWon[_cachedSortedIndices[index]] * 3 + _matchesDrew[_cachedSortedIndices[index]];
		}

		public double GetPointsInternal(int index)
		{
			if (!Initialized)
			{
				return 0;
			}

			if (index >= _nOfTeams)
			{
				return -1;
			}

			double points = _matchesWon[index] * 3
			                + _matchesDrew[index]
			                + _goalsScored[index] * 0.001f
			                - _goalsReceived[index] * 0.000001f;

			// prioritize player for tie-breaks
			if (index == _playerIndex)
			{
				points += 0.0000001f;
			}

			return points;
		}

		/// <summary>
		///     Gets the round robin couples for the current round.
		/// </summary>
		/// <returns>
		///     The list of current round couples
		/// </returns>
		public List<Couple> GetCurrentMatchCouples()
		{
			if (!Initialized)
			{
				return null;
			}

			List<Couple> curMatchesCouples =
				TableRoundRobinUtils.GetCouplesForRound(_nOfTeams, _currentRound);
			return curMatchesCouples;
		}

		/// <summary>
		///     Gets the round robin couples for the previous round.
		/// </summary>
		/// <returns>
		///     The list of previous round couples
		/// </returns>
		public List<Couple> GetPreviousMatchCouples()
		{
			if (!Initialized)
			{
				return null;
			}

			int previousRound = _currentRound - 1;

			if (previousRound < 0)
			{
				return null;
			}

			List<Couple> curMatchesCouples =
				TableRoundRobinUtils.GetCouplesForRound(_nOfTeams, previousRound);
			return curMatchesCouples;
		}

		/// <summary>
		///     Gets the current round couple for a given team index
		/// </summary>
		/// <param name="teamIndex">
		///     The team index
		/// </param>
		/// <returns>
		///     The couple, or null if not found
		/// </returns>
		public Couple GetCurrentMatchCouple(int teamIndex)
		{
			if (!Initialized)
			{
				return null;
			}

			if (TableEnded)
			{
				return null;
			}

			List<Couple> currentMatchCouples = GetCurrentMatchCouples();
			if (currentMatchCouples == null)
			{
				return null;
			}

			for (int i = 0; i < currentMatchCouples.Count; i++)
			{
				Couple couple = currentMatchCouples[i];
				if (couple.TeamA == teamIndex || couple.TeamB == teamIndex)
				{
					return couple;
				}
			}

			return null;
		}

		/// <summary>
		///     Gets the current round couple for the player
		/// </summary>
		/// <returns>
		///     The couple, or null if not found
		/// </returns>
		public Couple GetCurrentMatchCoupleForPlayer()
		{
			return GetCurrentMatchCouple(_playerIndex);
		}

		/// <summary>
		///     Gets the previous round couple for a given team index
		/// </summary>
		/// <param name="teamIndex">
		///     The team index
		/// </param>
		/// <returns>
		///     The couple, or null if not found
		/// </returns>
		public Couple GetPreviousMatchCouple(int teamIndex)
		{
			if (!Initialized)
			{
				return null;
			}

			List<Couple> previousMatchCouples = GetPreviousMatchCouples();
			if (previousMatchCouples == null)
			{
				return null;
			}

			for (int i = 0; i < previousMatchCouples.Count; i++)
			{
				Couple couple = previousMatchCouples[i];
				if (couple.TeamA == teamIndex || couple.TeamB == teamIndex)
				{
					return couple;
				}
			}

			return null;
		}

		/// <summary>
		///     Gets the previous round couple for the player
		/// </summary>
		/// <returns>
		///     The couple, or null if not found
		/// </returns>
		public Couple GetPreviousMatchCoupleForPlayer()
		{
			return GetPreviousMatchCouple(_playerIndex);
		}

		public BasicMatch GetCurrentMatchForPlayer()
		{
			if (!Initialized || TableEnded)
			{
				return null;
			}

			BasicMatch curMatch = new BasicMatch(string.Empty, string.Empty, 0, 0);

			List<Couple> currentCouples = GetCurrentMatchCouples();
			for (int i = 0; i < currentCouples.Count; i++)
			{
				Couple couple = currentCouples[i];
				if (couple.TeamA == _playerIndex)
				{
					curMatch.Team1 = GetTeamAtIndex(couple.TeamB);
					curMatch.Team2 = _playerTeam;
					return curMatch;
				}

				if (couple.TeamB == _playerIndex)
				{
					curMatch.Team1 = GetTeamAtIndex(couple.TeamA);
					curMatch.Team2 = _playerTeam;
					return curMatch;
				}
			}

			return null;
		}

		/// <summary>
		///     Gets the Match of the current round for a given team
		/// </summary>
		/// <param name="teamIndex">
		///     The team index
		/// </param>
		/// <returns>
		///     The match at the current round. Null if not found.
		/// </returns>
		public TwoTeamTableMatch GetCurrentTeamTableMatch(int teamIndex)
		{
			if (!Initialized)
			{
				return null;
			}

			List<Couple> currentMatchCouples = GetCurrentMatchCouples();
			for (int i = 0; i < currentMatchCouples.Count; i++)
			{
				Couple couple = currentMatchCouples[i];
				if (couple.TeamA == teamIndex || couple.TeamB == teamIndex)
				{
					TwoTeamTableMatch match = _lastRoundMatches[i];
					return match;
				}
			}

			return null;
		}

		/// <summary>
		///     Gets the Match of the previous round for a given team
		/// </summary>
		/// <param name="teamIndex">
		///     The team index
		/// </param>
		/// <returns>
		///     The match at the previous round. Null if not found.
		/// </returns>
		public TwoTeamTableMatch GetPreviousTeamTableMatch(int teamIndex)
		{
			if (!Initialized)
			{
				return null;
			}

			int previousRound = _currentRound - 1;
			if (previousRound < 0)
			{
				return null;
			}

			List<Couple> previousMatchCouples = GetPreviousMatchCouples();
			for (int i = 0; i < previousMatchCouples.Count; i++)
			{
				Couple couple = previousMatchCouples[i];
				if (couple.TeamA == teamIndex || couple.TeamB == teamIndex)
				{
					TwoTeamTableMatch match = _lastRoundMatches[i];
					return match;
				}
			}

			return null;
		}

		/// <summary>
		///     Gets the Match of the current round for the player
		/// </summary>
		/// <returns>
		///     The match at the current round for the player. Null if not found.
		/// </returns>
		public TwoTeamTableMatch GetCurrentTeamTableMatchForPlayer()
		{
			if (_playerIndex == -1)
			{
				return null;
			}

			return GetCurrentTeamTableMatch(_playerIndex);
		}

		/// <summary>
		///     Gets the Match of the previous round for the player
		/// </summary>
		/// <returns>
		///     The match at the previous round for the player. Null if not
		///     found.
		/// </returns>
		public TwoTeamTableMatch GetPreviousTeamTableMatchForPlayer()
		{
			if (_playerIndex == -1)
			{
				return null;
			}

			return GetPreviousTeamTableMatch(_playerIndex);
		}

		/// <summary>
		///     Gets the result of the current match for a given team
		/// </summary>
		/// <param name="teamIndex">
		///     The team index
		/// </param>
		/// <returns>
		///     The result. Undefined if invalid.
		/// </returns>
		public MatchResult GetCurrentResultForTeam(int teamIndex)
		{
			if (!Initialized)
			{
				return MatchResult.Undefined;
			}

			TwoTeamTableMatch match = GetCurrentTeamTableMatch(teamIndex);
			Couple couple = GetCurrentMatchCouple(teamIndex);

			if (couple == null || match == null)
			{
				return MatchResult.Undefined;
			}

			if (!match.Played)
			{
				return MatchResult.Undefined;
			}

			if (teamIndex == couple.TeamA)
			{
				if (match.Player1Score > match.Player2Score)
				{
					return MatchResult.Victory;
				}

				if (match.Player1Score < match.Player2Score)
				{
					return MatchResult.Defeat;
				}

				return MatchResult.Tie;
			}

			if (match.Player1Score > match.Player2Score)
			{
				return MatchResult.Defeat;
			}

			if (match.Player1Score < match.Player2Score)
			{
				return MatchResult.Victory;
			}

			return MatchResult.Tie;
		}

		/// <summary>
		///     Gets the result of the current match for the player
		/// </summary>
		/// <returns>
		///     The result. Undefined if invalid.
		/// </returns>
		public MatchResult GetCurrentResultForPlayer()
		{
			return GetCurrentResultForTeam(PlayerIndex);
		}

		/// <summary>
		///     Gets the result of the previous match for a given team
		/// </summary>
		/// <param name="teamIndex">
		///     The team index
		/// </param>
		/// <returns>
		///     The result. Undefined if invalid.
		/// </returns>
		public MatchResult GetPreviousResultForTeam(int teamIndex)
		{
			if (!Initialized)
			{
				return MatchResult.Undefined;
			}

			TwoTeamTableMatch match = GetPreviousTeamTableMatch(teamIndex);
			Couple couple = GetPreviousMatchCouple(teamIndex);

			if (couple == null || match == null)
			{
				return MatchResult.Undefined;
			}

			if (!match.Played)
			{
				return MatchResult.Undefined;
			}

			if (teamIndex == couple.TeamA)
			{
				if (match.Player1Score > match.Player2Score)
				{
					return MatchResult.Victory;
				}

				if (match.Player1Score < match.Player2Score)
				{
					return MatchResult.Defeat;
				}

				return MatchResult.Tie;
			}

			if (match.Player1Score > match.Player2Score)
			{
				return MatchResult.Defeat;
			}

			if (match.Player1Score < match.Player2Score)
			{
				return MatchResult.Victory;
			}

			return MatchResult.Tie;
		}

		/// <summary>
		///     Gets the result of the previous match for the player
		/// </summary>
		/// <returns>
		///     The result. Undefined if invalid.
		/// </returns>
		public MatchResult GetPreviousResultForPlayer()
		{
			return GetPreviousResultForTeam(PlayerIndex);
		}

		public void CompleteCurrentMatch(BasicMatch matchResult, int maxScore)
		{
			CompleteCurrentMatch(GetTeamIndex(matchResult.Team1), matchResult.Score1, matchResult.Score2, maxScore);
		}

		/// <summary>
		///     Adds match result to the current match and does data calculation.
		/// </summary>
		/// <param name="team1Index">Player 1 team index</param>
		/// <param name="team1Score">Player 1 team score</param>
		/// <param name="team2Score">Player 2 team score</param>
		/// <param name="maxScore">Maximum score to calculate other teams scores.</param>
		public void CompleteCurrentMatch(int team1Index, int team1Score, int team2Score, int maxScore)
		{
			if (!Initialized || TableEnded)
			{
				return;
			}

			ClearMatches();

			List<Couple> currentMatchCouples = TableRoundRobinUtils.GetCouplesForRound(_nOfTeams, _currentRound);
			for (int i = 0; i < currentMatchCouples.Count; i++)
			{
				Couple couple = currentMatchCouples[i];
				if (couple.TeamA == team1Index)
				{
					TwoTeamTableMatch match = _lastRoundMatches[i];
					match.Player1Score = team1Score;
					match.Player2Score = team2Score;
					match.Played = true;
					break;
				}

				if (couple.TeamB == team1Index)
				{
					TwoTeamTableMatch match = _lastRoundMatches[i];
					match.Player1Score = team2Score;
					match.Player2Score = team1Score;
					match.Played = true;
					break;
				}
			}

			RandomlyFillAllUnplayedScores(maxScore);
			IncrementLeagueRound();
			GetSortedTeamsByPoints(true);
			OnChangeSignal.Dispatch(this);
		}

		public void CompleteLeagueBySurrender(int maxScore, TwoTeamTableMatch currentMatch)
		{
			if (!Initialized)
			{
				return;
			}

			if (TableEnded)
			{
				return;
			}

			TwoTeamTableMatch match = _lastRoundMatches[0];

			if (!match.Played)
			{
				CompleteCurrentMatchBySurrender(maxScore, currentMatch);
			}

			RandomlyFillAllUnplayedScores(maxScore);

			while (IncrementLeagueRound())
			{
				CompleteCurrentMatchBySurrender(maxScore, null);
			}

			GetSortedTeamsByPoints(true);
			OnChangeSignal.Dispatch(this);
		}

		public void CompleteLeagueByWinning(int maxScore, TwoTeamTableMatch currentMatch)
		{
			if (!Initialized)
			{
				return;
			}

			if (TableEnded)
			{
				return;
			}

			TwoTeamTableMatch match = _lastRoundMatches[0];

			if (!match.Played)
			{
				CompleteCurrentMatchByWinning(maxScore, currentMatch);
			}

			RandomlyFillAllUnplayedScores(maxScore);

			while (IncrementLeagueRound())
			{
				CompleteCurrentMatchByWinning(maxScore, null);
			}

			GetSortedTeamsByPoints(true);
			OnChangeSignal.Dispatch(this);
		}

		public void CompleteCurrentMatchBySurrender(int maxScore, TwoTeamTableMatch currentMatch)
		{
			if (!Initialized)
			{
				return;
			}

			ClearMatches();

			TwoTeamTableMatch match = _lastRoundMatches[0];

			if (currentMatch != null)
			{
				while (currentMatch.Player2Score < currentMatch.Player1Score + 3)
				{
					currentMatch.Player2Score++;
				}

				currentMatch.Played = true;
				match.Player1Score = currentMatch.Player1Score;
				match.Player2Score = currentMatch.Player2Score;
			}
			else
			{
				match.Player1Score = 0;
				match.Player2Score = 3;
			}

			match.Played = true;

			RandomlyFillAllUnplayedScores(maxScore);
		}

		public void CompleteCurrentMatchBySurrender(int maxScore)
		{
			CompleteCurrentMatch(_playerIndex, 0, 3, maxScore);
		}

		public void CompleteCurrentMatchByWinning(int maxScore, TwoTeamTableMatch currentMatch)
		{
			if (!Initialized)
			{
				return;
			}

			ClearMatches();

			TwoTeamTableMatch match = _lastRoundMatches[0];

			if (currentMatch != null)
			{
				while (currentMatch.Player1Score < currentMatch.Player2Score + 3)
				{
					currentMatch.Player1Score++;
				}

				currentMatch.Played = true;
				match.Player1Score = currentMatch.Player1Score;
				match.Player2Score = currentMatch.Player2Score;
			}
			else
			{
				match.Player1Score = 3;
				match.Player2Score = 0;
			}

			match.Played = true;

			RandomlyFillAllUnplayedScores(maxScore);
		}

		public void CompleteCurrentMatchByWinning(int maxScore)
		{
			CompleteCurrentMatch(_playerIndex, 3, 0, maxScore);
		}

		/// <summary>
		///     Returns the array of teams indexes sorted by points
		/// </summary>
		/// <param name="recalculate">
		///     Indicates whether the cached array should be recalculated
		///     before generation
		/// </param>
		/// <returns>
		///     The array of sorted team indices.
		/// </returns>
		public int[] GetSortedIndicesByPoints(bool recalculate)
		{
			if (!Initialized)
			{
				return null;
			}

			if (recalculate)
			{
				if (_cachedSortedIndices == null || _cachedSortedIndices.Length != _nOfTeams)
				{
					_cachedSortedIndices = GetArrayOfIndices(_nOfTeams);
				}

				double[] points = new double[_cachedSortedIndices.Count()];

				for (int i = 0; i < points.Length; i++)
				{
					points[i] = GetPointsInternal(_cachedSortedIndices[i]);
				}

				Array.Sort(points, _cachedSortedIndices, Reverser);
			}

			return _cachedSortedIndices;
		}

		/// <summary>
		///     Returns the array of teams names sorted by points
		/// </summary>
		/// <param name="recalculate">
		///     Indicates whether the cached array should be recalculated
		///     before generation
		/// </param>
		/// <returns>
		///     The array of sorted team names.
		/// </returns>
		public string[] GetSortedTeamsByPoints(bool recalculate)
		{
			if (!Initialized)
			{
				return null;
			}

			int[] sIndices = GetSortedIndicesByPoints(recalculate);
			if (sIndices == null)
			{
				return null;
			}

			if (recalculate)
			{
				string[] teamsSorted = new string[sIndices.Count()];

				for (int i = 0; i < sIndices.Length; i++)
				{
					int sIdx = sIndices[i];
					teamsSorted[i] = _teams[sIdx];
				}

				_cachedSortedTeams = teamsSorted;
			}

			return _cachedSortedTeams;
		}

		public string GetTeamAtTablePosition(int position)
		{
			if (!Initialized)
			{
				return null;
			}

			string[] sTeams = _cachedSortedTeams;
			if (sTeams != null && position < sTeams.Length)
			{
				return sTeams[position];
			}

			return null;
		}

		public string GetTeamAtIndex(int index)
		{
			if (!Initialized)
			{
				return null;
			}

			if (_teams != null && index < _teams.Length)
			{
				return _teams[index];
			}

			return null;
		}

		public int GetTeamIndex(string teamID)
		{
			if (!Initialized)
			{
				return -1;
			}

			return Array.IndexOf(_teams, teamID);
		}

		public int GetScoredGoalsAtPosition(int position)
		{
			if (!Initialized)
			{
				return 0;
			}

			int[] sIdxs = _cachedSortedIndices;
			if (sIdxs != null && position < sIdxs.Length)
			{
				return _goalsScored[sIdxs[position]];
			}

			return -1;
		}

		public int GetReceivedGoalsAtPosition(int position)
		{
			if (!Initialized)
			{
				return 0;
			}

			int[] sIdxs = _cachedSortedIndices;
			if (sIdxs != null && position < sIdxs.Length)
			{
				return _goalsReceived[sIdxs[position]];
			}

			return -1;
		}

		/// <summary>
		///     Returns the regular stats format for the table.
		/// </summary>
		/// <param name="recalculate">
		///     Indicates if sorted indices should be recalculated
		/// </param>
		/// <returns>
		///     The list of table stats for every position
		/// </returns>
		public List<TeamTableStats> GetSortedTeamStatsByPoints(List<string> teams, bool recalculate)
		{
			if (!Initialized)
			{
				return null;
			}

			int[] sIndices = GetSortedIndicesByPoints(recalculate);
			List<TeamTableStats> stats = new List<TeamTableStats>();

			for (int i = 0; i < sIndices.Count(); i++)
			{
				int sIdx = sIndices[i];
				TeamTableStats s = new TeamTableStats(i + 1, teams[sIdx], _matchesWon[sIdx], _matchesDrew[sIdx],
					_matchesLost[sIdx], _goalsScored[sIdx], _goalsReceived[sIdx]);
				stats.Add(s);
			}

			return stats;
		}

		// ------------------------------------------------------------------------------------------------------------------------
		// PRIVATE/PROTECTED METHODS
		// ------------------------------------------------------------------------------------------------------------------------

		protected internal override void OnInitialized()
		{
			base.OnInitialized();
			GetSortedTeamsByPoints(true);
		}

		private int[] ZeroFilledArray(int length)
		{
			int[] empty = new int[length];
			return empty;
		}

		private void InitializeMatches()
		{
			_lastRoundMatches = new List<TwoTeamTableMatch>();
			int oddMatchCount = Mathf.CeilToInt(_nOfTeams / 2f);
			for (int i = 0; i < oddMatchCount; i++)
			{
				_lastRoundMatches.Add(new TwoTeamTableMatch());
			}
		}

		private bool IncrementLeagueRound()
		{
			if (_tableEnded)
			{
				return false;
			}

			AddMatchDataToStatistics();

			int newSeries = _currentSeries;
			int newRound = _currentRound + 1;

			if (_roundsToWin == -1)
			{
				if (newRound > _nOfTeams - 2)
				{
					newRound = 0;
					newSeries += 1;
					if (newSeries >= _minimumMatchesToWin)
					{
						TableEnded = true;
						CurrentRound = newRound;
						return false;
					}
				}
			}
			else
			{
				if (newRound >= _roundsToWin)
				{
					TableEnded = true;
					CurrentRound = newRound;
					return false;
				}
			}

			CurrentSeries = newSeries;
			CurrentRound = newRound;

			return true;
		}

		private void AddMatchDataToStatistics()
		{
			// gets the current round matches actually played
			List<Couple> curMatchCouples = TableRoundRobinUtils.GetCouplesForRound(_nOfTeams, _currentRound);
			for (int i = 0; i < curMatchCouples.Count; i++)
			{
				SaveMatchStatistics(curMatchCouples[i], _lastRoundMatches[i]);
			}
		}

		private void ClearMatches()
		{
			if (_lastRoundMatches != null)
			{
				for (int i = 0; i < _lastRoundMatches.Count; i++)
				{
					_lastRoundMatches[i].ResetScore();
				}
			}
		}

		private void SaveMatchStatistics(Couple couple, TwoTeamTableMatch match)
		{
			switch (match.GetWinner())
			{
				case TablePlayerIndex.Player1:
					_matchesWon[couple.TeamA]++;
					_matchesLost[couple.TeamB]++;
					break;
				case TablePlayerIndex.Player2:
					_matchesLost[couple.TeamA]++;
					_matchesWon[couple.TeamB]++;
					break;
				case TablePlayerIndex.Undefined:
					_matchesDrew[couple.TeamA]++;
					_matchesDrew[couple.TeamB]++;
					break;
			}

			_goalsScored[couple.TeamA] += match.Player1Score;
			_goalsScored[couple.TeamB] += match.Player2Score;
			_goalsReceived[couple.TeamA] += match.Player2Score;
			_goalsReceived[couple.TeamB] += match.Player1Score;
		}

		private int[] GetArrayOfIndices(int length)
		{
			int[] indices = new int[length];
			for (int i = 0; i < length; i++)
			{
				indices[i] = i;
			}

			return indices;
		}

		/// <summary>
		///     Completes all team scores that haven't played yet by random assignment.
		/// </summary>
		/// <param name="maxScore">
		///     Max score that every team can get.
		/// </param>
		private void RandomlyFillAllUnplayedScores(int maxScore)
		{
			if (!Initialized)
			{
				return;
			}

			List<Couple> currentMatchCouples = TableRoundRobinUtils.GetCouplesForRound(_nOfTeams, _currentRound);
			for (int i = 0; i < _lastRoundMatches.Count; i++)
			{
				TwoTeamTableMatch match = _lastRoundMatches[i];
				if (!match.Played)
				{
					Couple c = currentMatchCouples[i];
					RandomlyFillMatchScore(_teams[c.TeamA], _teams[c.TeamB], match, maxScore);
				}
			}
		}

		/// <summary>
		///     Populates match scores for two given teams with a generated result.
		/// </summary>
		/// <param name="team1ID">
		///     The team #1 ID
		/// </param>
		/// <param name="team2ID">
		///     The team #2 ID
		/// </param>
		/// <param name="match">
		///     The match to populate with scores
		/// </param>
		/// <param name="maxScore">
		///     The maximum score passed to the result generation
		/// </param>
		private void RandomlyFillMatchScore(string team1ID, string team2ID, TwoTeamTableMatch match, int maxScore)
		{
			if (!Initialized)
			{
				return;
			}

			GeneratedMatchResult generatedMatchResult =
				TeamPresets.GenerateMatchResult(team1ID.ToCupTeamID(), team2ID.ToCupTeamID(),
					true, maxScore);

			match.Player1Score = generatedMatchResult.Score1;
			match.Player2Score = generatedMatchResult.Score2;
			match.Played = true;
		}

		// ------------------------------------------------------------------------------------------------------------------------
		// MEMBER CLASSES
		// ------------------------------------------------------------------------------------------------------------------------

		private static readonly ReverseComparer Reverser = new ReverseComparer();

		private class ReverseComparer : IComparer<double>
		{
			// ------------------------------------------------------------------------------------------------------------------------
			// PUBLIC METHODS
			// ------------------------------------------------------------------------------------------------------------------------

			public int Compare(double x, double y)
			{
				return y.CompareTo(x);
			}
		}
	}
}

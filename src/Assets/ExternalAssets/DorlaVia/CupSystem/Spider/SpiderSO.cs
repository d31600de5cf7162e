namespace Assets.ExternalAssets.DorlaVia.CupSystem.Spider {
    using System;
    using System.Collections.Generic;

    using DorlaVia.CupSystem.Teams;

    using global::DorlaVia.Utils;

    using Scripts.Core.Saving;

    using strange.extensions.signal.impl;

    using UnityEngine;

    /// <summary>
    /// Spider Save Object
    /// </summary>
    public class SpiderSO : ASaveObject {

        /// <summary>
        /// Special value declaring that spider was not initialized
        /// </summary>
        public const string UNINITIALIZED_SPIDER = "UNINITIALIZED";

        /// <summary>
        /// Special value declaring that spider is a standard 16 players spider
        /// </summary>
        public const string PLAYERS_16_SPIDER = "16players";

        /// <summary>
        /// Type of the spider
        /// </summary>
        [SerializeField]
        private string _spiderType;

        /// <summary>
        /// Has spider already been initialized?
        /// </summary>
        [SerializeField]
        private bool _initialized;

        /// <summary>
        /// Initial team matches
        /// </summary>
        [SerializeField]
        private List<TwoTeamSpiderStartMatch> _initialMatches;

        /// <summary>
        /// Later matches
        /// </summary>
        [SerializeField]
        private List<TwoTeamSpiderMatch> _linkedMatches;

        /// <summary>
        /// Cup contestants
        /// </summary>
        [SerializeField]
        private string[] _teams;

        /// <summary>
        /// Player team
        /// </summary>
        [SerializeField]
        private string _playerTeam;

        /// <summary>
        /// Complete matches hierarchy
        /// </summary>
        [NonSerialized]
        private List<List<ASpiderMatch>> _matchesHierarchy;

        /// <summary>
        /// Index of current series
        /// </summary>
        [SerializeField]
        private int _currentSeries;

        /// <summary>
        /// Is spider complete
        /// </summary>
        [SerializeField]
        private bool _spiderEnded;

        /// <summary>
        /// Signal dispatched when this SO changes
        /// </summary>
        private readonly Signal<SpiderSO> _onChangeSignal = new Signal<SpiderSO>();

        /// <summary>
        /// Type of the spider
        /// </summary>
        public string SpiderType {
            get {
                return _spiderType;
            }
            private set {
                _spiderType = value;
            }
        }

        /// <summary>
        /// Has spider already been initialized?
        /// </summary>
        public bool Initialized {
            get {
                return _initialized;
            }
        }

        /// <summary>
        /// Player team
        /// </summary>
        public string PlayerTeam {
            get {
                return _playerTeam;
            }
            private set {
                _playerTeam = value;
            }
        }

        /// <summary>
        /// Index of current series
        /// </summary>
        public int CurrentSeries {
            get {
                return _currentSeries;
            }
            private set {
                _currentSeries = value;
            }
        }

        /// <summary>
        /// Is spider complete
        /// </summary>
        public bool SpiderEnded {
            get {
                return _spiderEnded;
            }
            private set {
                _spiderEnded = value;
            }
        }

        /// <summary>
        /// Signal dispatched when this SO changes
        /// </summary>
        public Signal<SpiderSO> OnChangeSignal {
            get {
                return _onChangeSignal;
            }
        }

        /// <summary>
        /// Clears the spider
        /// </summary>
        public override void WriteDefaults() {
            _spiderType = UNINITIALIZED_SPIDER;
            _initialized = false;
            _initialMatches = null;
            _linkedMatches = null;
            _matchesHierarchy = null;
            _teams = null;
            _playerTeam = null;
            _currentSeries = 0;
            _spiderEnded = false;
        }

        /// <summary>
        /// Initializes the spider
        /// </summary>
        /// <param name="spiderType">Type of the spider (see spider type constants)</param>
        /// <param name="teams">Participating team</param>
        /// <param name="playerTeam">Player team</param>
        public void InitializeSpider(string spiderType, string[] teams, string playerTeam) {
            if (spiderType == PLAYERS_16_SPIDER) {
                GenerateSpider(teams, playerTeam);
                LinkMatches();
                _initialized = true;
                _currentSeries = 0;
                _spiderType = PLAYERS_16_SPIDER;
                _spiderEnded = false;
                OnChangeSignal.Dispatch(this);
            }
        }

        /// <summary>
        /// Clears the spider
        /// </summary>
        public void ClearSpider() {
            WriteDefaults();
            OnChangeSignal.Dispatch(this);
        }

        /// <summary>
        /// Returns numer of teams in the spider
        /// </summary>
        /// <returns>Number of teams in the spider</returns>
        public int NumberOfTeams() {
            return _teams.Length;
        }

        /// <summary>
        /// Returns all teams
        /// </summary>
        /// <returns>All team</returns>
        public string[] Teams() {
            return _teams;
        }

        /// <summary>
        /// Complete spider
        /// </summary>
        public List<List<ASpiderMatch>> Matches {
            get {
                return _matchesHierarchy;
            }
        }

        /// <summary>
        /// Is team ID in the spider?
        /// </summary>
        /// <param name="teamID">ID of the team</param>
        /// <returns>Is team in the spider or not</returns>
        public bool IsTeamPlaying(string teamID) {
            if (!_initialized || _teams == null) {
                return false;
            }

            for (int i = 0; i < _teams.Length; i++) {
                if (teamID == _teams[i]) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns match at specified index
        /// </summary>
        /// <param name="seriesIndex">Series index</param>
        /// <param name="matchIndex">Match index in series</param>
        /// <returns>Match just at specified place</returns>
        public ASpiderMatch GetMatch(int seriesIndex, int matchIndex) {
            if (_matchesHierarchy == null || _matchesHierarchy.Count == 0) {
                return null;
            }

            if (seriesIndex < _matchesHierarchy.Count) {
                List<ASpiderMatch> series = _matchesHierarchy[seriesIndex];
                if (matchIndex < series.Count) {
                    return series[matchIndex];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns match of specified team in specified series
        /// </summary>
        /// <param name="seriesIndex">Series index</param>
        /// <param name="teamID">Team ID</param>
        /// <returns>Match of specified team or null if not found</returns>
        public ASpiderMatch GetMatchForTeam(int seriesIndex, string teamID) {
            if (_matchesHierarchy == null || _matchesHierarchy.Count == 0) {
                return null;
            }

            if (seriesIndex < _matchesHierarchy.Count) {
                List<ASpiderMatch> series = _matchesHierarchy[seriesIndex];
                for (int i = 0; i < series.Count; i++) {
                    ASpiderMatch match = series[i];
                    if (match.Team1ID == teamID || match.Team2ID == teamID) {
                        return match;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns match of specified team in current series
        /// </summary>
        /// <param name="teamID">Team ID</param>
        /// <returns>Match of specified team in current series or null if not found</returns>
        public ASpiderMatch GetCurrentSeriesMatchForTeam(string teamID) {
            if (_matchesHierarchy == null || _matchesHierarchy.Count == 0) {
                return null;
            }

            List<ASpiderMatch> currentSeries = _matchesHierarchy[CurrentSeries];
            for (int i = 0; i < currentSeries.Count; i++) {
                ASpiderMatch match = currentSeries[i];
                if (match.Team1ID == teamID || match.Team2ID == teamID) {
                    return match;
                }
            }

            return null;
        }

        /// <summary>
        /// Get match for player to realize
        /// </summary>
        /// <returns>Basic match for player to realize</returns>
        public BasicMatch GetCurrentMatchForPlayer() {
            ASpiderMatch match = GetCurrentSeriesMatchForTeam(PlayerTeam);
            if (match == null) {
                return null;
            }

            if (match.Team1ID == PlayerTeam) {
                return new BasicMatch(match.Team2ID, match.Team1ID); // reverse order
            }

            return new BasicMatch(match.Team1ID, match.Team2ID);
        }

        /// <summary>
        /// Completes current series with player's result
        /// </summary>
        /// <param name="matchResult">Result of the match</param>
        /// <param name="maxScore">Maximal affectable score</param>
        public void CompleteCurrentSeriesWithResult(BasicMatch matchResult, int maxScore) {
            CompleteCurrentSeriesWithResult(matchResult.Team1, matchResult.Score1, matchResult.Score2, maxScore);
        }

        /// <summary>
        /// Completes current series with player's result
        /// </summary>
        /// <param name="team1ID">ID of the team</param>
        /// <param name="team1Score">Team's score</param>
        /// <param name="team2Score">Other team's score</param>
        /// <param name="maxScore">Maximal affectable score</param>
        public void CompleteCurrentSeriesWithResult(string team1ID, int team1Score, int team2Score, int maxScore) {
            ASpiderMatch match = GetCurrentSeriesMatchForTeam(team1ID);
            if (match == null) {
                return;
            }

            match.SetScore(team1ID, team1Score, team2Score, true);
            RandomlyFillAllUnplayedScores(CurrentSeries, maxScore);
            IncrementCurrentSeries();

            if (!SpiderEnded) { //player playes further in this spider
                ASpiderMatch nextPlayerMatch = GetCurrentSeriesMatchForTeam(PlayerTeam);
                if (nextPlayerMatch == null) { //will not play
                    CompleteSpider(maxScore);
                }
            }
        }

        /// <summary>
        /// Completes current series by player surrender
        /// </summary>
        /// <param name="maxScore">Maximal affected score</param>
        /// <param name="matchResult">Will player achieve this result with other team? (can be null, if null, player achieves 0:3 score)</param>
        public void CompleteSpiderBySurrender(int maxScore, BasicMatch matchResult = null) {
            if (!SpiderEnded) {
                CompleteCurrentSeriesBySurrender(maxScore, matchResult);
            }

            while (!SpiderEnded && GetCurrentSeriesMatchForTeam(PlayerTeam) != null) {
                CompleteCurrentSeriesBySurrender(maxScore);
            }

            CompleteSpider(maxScore);
        }

        /// <summary>
        /// Completes current series by player winning
        /// </summary>
        /// <param name="maxScore">Maximal affected score</param>
        /// <param name="matchResult">Will player achieve this result with other team? (can be null, if null, player achieves 3:0 score)</param>
        public void CompleteSpiderByWinning(int maxScore, BasicMatch matchResult = null) {
            if (!SpiderEnded) {
                CompleteCurrentSeriesByWinning(maxScore, matchResult);
            }

            while (!SpiderEnded && GetCurrentSeriesMatchForTeam(PlayerTeam) != null) {
                CompleteCurrentSeriesByWinning(maxScore, null);
            }

            CompleteSpider(maxScore);
        }

        /// <summary>
        /// Completes current series by player surrender
        /// </summary>
        /// <param name="maxScore">Maximal affected score</param>
        /// <param name="matchResult">Will player achieve this result in current match with other team? (can be null, if null, player achieves 0:3 score)</param>
        public bool CompleteCurrentSeriesBySurrender(int maxScore, BasicMatch matchResult = null) {
            ASpiderMatch match = GetCurrentSeriesMatchForTeam(PlayerTeam);
            if (match != null) {
                if (matchResult != null) {
                    int prefScore;
                    int otherScore;
                    if (matchResult.Team1 == PlayerTeam) {
                        prefScore = matchResult.Score1;
                        otherScore = matchResult.Score2;
                    } else {
                        prefScore = matchResult.Score2;
                        otherScore = matchResult.Score1;
                    }

                    if (otherScore < prefScore + 3) {
                        otherScore = prefScore + 3;
                    }

                    CompleteCurrentSeriesWithResult(PlayerTeam, prefScore, otherScore, maxScore);
                } else {
                    CompleteCurrentSeriesWithResult(PlayerTeam, 0, 3, maxScore);
                }
            }

            return false;
        }

        /// <summary>
        /// Completes current series by player winning
        /// </summary>
        /// <param name="maxScore">Maximal affected score</param>
        /// <param name="matchResult">Will player achieve this result in current match with other team? (can be null, if null, player achieves 3:0 score)</param>
        public bool CompleteCurrentSeriesByWinning(int maxScore, BasicMatch matchResult = null) {
            ASpiderMatch match = GetCurrentSeriesMatchForTeam(PlayerTeam);
            if (match != null) {
                if (matchResult != null) {
                    int prefScore;
                    int otherScore;
                    if (matchResult.Team1 == PlayerTeam) {
                        prefScore = matchResult.Score1;
                        otherScore = matchResult.Score2;
                    } else {
                        prefScore = matchResult.Score2;
                        otherScore = matchResult.Score1;
                    }

                    if (prefScore < otherScore + 3) {
                        prefScore = otherScore + 3;
                    }

                    CompleteCurrentSeriesWithResult(PlayerTeam, prefScore, otherScore, maxScore);
                } else {
                    CompleteCurrentSeriesWithResult(PlayerTeam, 3, 0, maxScore);
                }
            }

            return false;
        }

        /// <summary>
        /// Completes the spider with the current results
        /// </summary>
        /// <param name="maxScore">Maximal score</param>
        public void CompleteSpider(int maxScore) {
            while (!SpiderEnded) {
                RandomlyFillAllUnplayedScores(CurrentSeries, maxScore);
                IncrementCurrentSeries();
            }
        }

        /// <summary>
        /// Gets player team place
        /// </summary>
        /// <param name="teamID">ID of the team</param>
        /// <returns>Team place (-1 means that specified team is not in the spider or the spider has not ended yet)</returns>
        public int GetTeamPlace(string teamID) {
            if (SpiderEnded) {
                if (!IsTeamPlaying(teamID)) {
                    return -1;
                }

                TwoTeamSpiderMatch first = (TwoTeamSpiderMatch)_matchesHierarchy[_matchesHierarchy.Count - 1][0];
                if (first.GetWinner() == teamID) {
                    return 1;
                }
                if (first.GetLooser() == teamID) {
                    return 2;
                }

                TwoTeamSpiderMatch second = (TwoTeamSpiderMatch)_matchesHierarchy[_matchesHierarchy.Count - 1][1];
                if (second.GetWinner() == teamID) {
                    return 3;
                }
                if (second.GetLooser() == teamID) {
                    return 4;
                }

                int seriesCount = Mathf.CeilToInt((float)Math.Log(_teams.Length, 2d));

                int seriesIndex = seriesCount - 2;

                int playerTeamScore;
                int playerTeamOppositeScore;
                int unassignedPlaces;

                int position = 5;
                int[] series = null;
                int[] seriesOpposite = null;
                ASpiderMatch match;
                string looser;

                for (int i = 0; i < seriesIndex; i++) {
                    playerTeamScore = 0;
                    playerTeamOppositeScore = 0;
                    unassignedPlaces = 0;
                    int matches = Mathf.RoundToInt(Mathf.Pow(2f, 2 + i));
                    series = new int[matches - 1];
                    seriesOpposite = new int[matches - 1];
                    int previousSeriesIndex = 0;

                    bool found = false;
                    // from 0 index to matches / 2 - 1
                    for (int j = 0; j < matches; j++) {
                        match = _matchesHierarchy[seriesIndex - 1 - i][j];
                        looser = match.GetLooser();
                        if (looser == teamID) {
                            playerTeamScore = match.GetTeamScore(looser);
                            playerTeamOppositeScore = match.GetOpponentScore(looser);
                            found = true;
                        } else {
                            if (previousSeriesIndex == matches - 1) {
                                break;
                            }

                            series[previousSeriesIndex] = match.GetTeamScore(looser);
                            seriesOpposite[previousSeriesIndex] = match.GetOpponentScore(looser);
                            previousSeriesIndex++;
                        }
                    }

                    if (found) {
                        for (int k = 0; k < series.Length; k++) {
                            if (series[k] > playerTeamScore) { // scored better
                                position++;
                            } else if (series[k] == playerTeamScore && seriesOpposite[k] < playerTeamOppositeScore) { // scored same, but conceded better
                                position++;
                            }
                        }

                        return position;
                    }

                    position += matches;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gets the team at first place
        /// </summary>
        /// <returns>Team ID of team at first place</returns>
        public string GetTeamAtFirstPlace() {
            if (SpiderEnded) {
                return _matchesHierarchy[_matchesHierarchy.Count - 1][0].GetWinner();
            }

            return null;
        }

        /// <summary>
        /// Gets the team at second place
        /// </summary>
        /// <returns>Team ID of team at second place</returns>
        public string GetTeamAtSecondPlace() {
            if (SpiderEnded) {
                return _matchesHierarchy[_matchesHierarchy.Count - 1][0].GetLooser();
            }

            return null;
        }

        /// <summary>
        /// Gets the team at third place
        /// </summary>
        /// <returns>Team ID of team at third place</returns>
        public string GetTeamAtThirdPlace() {
            if (SpiderEnded) {
                return _matchesHierarchy[_matchesHierarchy.Count - 1][1].GetWinner();
            }

            return null;
        }

        /// <summary>
        /// Gets the team at fourth place
        /// </summary>
        /// <returns>Team ID of team at fourth place</returns>
        public string GetTeamAtFourthPlace() {
            if (SpiderEnded) {
                return _matchesHierarchy[_matchesHierarchy.Count - 1][1].GetLooser();
            }

            return null;
        }

        internal protected override void OnInitialized() {
            base.OnInitialized();
            if (SpiderType != UNINITIALIZED_SPIDER) {
                LinkMatches();
            }
        }

        /// <summary>
        /// Generates the spider
        /// </summary>
        /// <param name="teams">All teams</param>
        /// <param name="playerTeam">Current player team</param>
        private void GenerateSpider(string[] teams, string playerTeam) {
            _playerTeam = playerTeam;
            _teams = teams;

            // number of teams in the competition
            int numberOfTeams = teams.Length;

            // check for number of teams (must be at least 4 and of power of two)
            if (numberOfTeams < 4 || !MathHelper.IsPowerOfTwo(numberOfTeams)) {
                throw new Exception("Number of teams " + numberOfTeams + " is not suitable for KO stage");
            }

            // the number of matches decreases with round number
            int round = 0;

            // fill the matches hierarchy with lists
            _matchesHierarchy = new List<List<ASpiderMatch>>();
            _initialMatches = new List<TwoTeamSpiderStartMatch>(numberOfTeams / 2);
            _linkedMatches = new List<TwoTeamSpiderMatch>();

            List<ASpiderMatch> currentHierarchy = new List<ASpiderMatch>();

            _matchesHierarchy.Add(currentHierarchy);

            // matches in current round
            string roundMatchPrefix = "_m" + round;

            // generate initial matches
            string matchID;
            int indexTeam1;
            int indexTeam2;
            TwoTeamSpiderStartMatch initialMatch;
            for (int i = 0; i < numberOfTeams >> 1; i++) { // number of teams is always power of two (otherwise the check above would fail)
                indexTeam1 = i;
                indexTeam2 = numberOfTeams - i - 1;
                matchID = roundMatchPrefix + "_t" + indexTeam1 + "&" + indexTeam2;
                initialMatch = new TwoTeamSpiderStartMatch(matchID, teams[indexTeam1], teams[indexTeam2]);
                currentHierarchy.Add(initialMatch);
                _initialMatches.Add(initialMatch);
            }

            // number of matches halves in every round
            numberOfTeams >>= 1;
            round++;

            // generate other matches
            List<ASpiderMatch> previousHierarchy;
            TwoTeamSpiderMatch abstractMatch;
            while (numberOfTeams > 2) {
                previousHierarchy = currentHierarchy;
                currentHierarchy = new List<ASpiderMatch>();

                _matchesHierarchy.Add(currentHierarchy);

                // matches in current round
                roundMatchPrefix = "_m" + round;

                // generate matches with previous round dependency (also initial)
                for (int i = 0; i < numberOfTeams - 1; i += 2) {
                    indexTeam1 = i;
                    indexTeam2 = i + 1;
                    matchID = roundMatchPrefix + "_t"
                        + indexTeam1 + "&" + indexTeam2;

                    abstractMatch = new TwoTeamSpiderMatch(matchID, previousHierarchy[indexTeam1].MatchID, previousHierarchy[indexTeam2].MatchID);
                    currentHierarchy.Add(abstractMatch);
                    _linkedMatches.Add(abstractMatch);
                }

                // decrement
                numberOfTeams >>= 1;
                round++;
            }

            // generate final matches
            previousHierarchy = currentHierarchy;
            currentHierarchy = new List<ASpiderMatch>();

            _matchesHierarchy.Add(currentHierarchy);

            roundMatchPrefix = "_m" + round;

            matchID = roundMatchPrefix + "_t" + 0 + "&" + 1 + "_w";
            abstractMatch = new TwoTeamSpiderMatch(matchID, previousHierarchy[0].MatchID, previousHierarchy[1].MatchID);
            currentHierarchy.Add(abstractMatch);
            _linkedMatches.Add(abstractMatch);

            matchID = roundMatchPrefix + "_t" + 0 + "&" + 1 + "_l";
            abstractMatch = new TwoTeamSpiderMatch(matchID, previousHierarchy[0].MatchID, previousHierarchy[1].MatchID, MatchTeamPosition.Looser, MatchTeamPosition.Looser);
            currentHierarchy.Add(abstractMatch);
            _linkedMatches.Add(abstractMatch);
        }

        /// <summary>
        /// Returns match just with specified match ID
        /// </summary>
        /// <param name="matchID">Match ID</param>
        /// <returns>Match just with specified match ID</returns>
        private ASpiderMatch GetMatch(string matchID) {
            for (int i = 0; i < _matchesHierarchy.Count; i++) {
                List<ASpiderMatch> series = _matchesHierarchy[i];
                for (int j = 0; j < series.Count; j++) {
                    ASpiderMatch match = series[j];
                    if (match.MatchID == matchID) {
                        return match;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Links the matches to have references to their previous matches
        /// </summary>
        private void LinkMatches() {
            _matchesHierarchy = new List<List<ASpiderMatch>>();

            _matchesHierarchy.Add(ToAbstractList(_initialMatches));
            for (int i = 0; i < _linkedMatches.Count; i++) {
                AddMatchToHierarchy(_linkedMatches[i]);
            }

            for (int i = 0; i < _matchesHierarchy.Count; i++) {
                List<ASpiderMatch> series = _matchesHierarchy[i];
                for (int j = 0; j < series.Count; j++) {
                    ASpiderMatch match = series[j];
                    match.LinkToDependentMatches(GetMatch);
                }
            }
        }

        /// <summary>
        /// Add match to spider hierarchy
        /// </summary>
        /// <param name="match">Match</param>
        private void AddMatchToHierarchy(ASpiderMatch match) {
            int matchDepth = match.MatchID[2] - '0'; // '0' is ascii number 48

            EnsureHierarchyDepth(matchDepth);
            _matchesHierarchy[matchDepth].Add(match);
        }

        /// <summary>
        /// Ensures that matches hierarchy will have at least the specified number of depth
        /// </summary>
        /// <param name="depth">Hierarchy depth level</param>
        private void EnsureHierarchyDepth(int depth) {
            while (_matchesHierarchy.Count <= depth) {
                _matchesHierarchy.Add(new List<ASpiderMatch>());
            }
        }

        /// <summary>
        /// Converts specified list of two team matches to a list of abstract matches
        /// </summary>
        /// <param name="startMatches">Two team matches</param>
        /// <returns>List of abstract matches created from start matches</returns>
        private List<ASpiderMatch> ToAbstractList(List<TwoTeamSpiderStartMatch> startMatches) {
            List<ASpiderMatch> matches = new List<ASpiderMatch>(startMatches.Count);

            for (int i = 0; i < startMatches.Count; i++) {
                matches.Add(startMatches[i]);
            }

            return matches;
        }

        /// <summary>
        /// Sets specified random score to all matches that has no scores set yet in specified series
        /// </summary>
        /// <param name="series">Spider series</param>
        /// <param name="maxScore">Maximal score of match counts</param>
        private void RandomlyFillAllUnplayedScores(int series, int maxScore) {
            if (series >= _matchesHierarchy.Count) {
                throw new Exception("series parameter out of range");
            }

            ASpiderMatch match;
            List<ASpiderMatch> seriesMatches = _matchesHierarchy[series];
            for (int i = 0; i < seriesMatches.Count; i++) {
                match = seriesMatches[i];
                if (!match.Played) {
                    RandomlyFillMatchScore(match, maxScore);
                }
            }
        }

        /// <summary>
        /// Randomly fill match score
        /// </summary>
        /// <param name="match">Match</param>
        /// <param name="maxScore">Maximal score</param>
        private void RandomlyFillMatchScore(ASpiderMatch match, int maxScore) {
            GeneratedMatchResult randomMatchResult = TeamPresets.GenerateMatchResult(match.Team1ID.ToCupTeamID(), match.Team2ID.ToCupTeamID(), false, maxScore);

            match.Team1Score = randomMatchResult.Score1;
            match.Team2Score = randomMatchResult.Score2;
            match.Played = true;
        }

        /// <summary>
        /// Increments the current series
        /// </summary>
        private bool IncrementCurrentSeries() {
            if (CurrentSeries == _matchesHierarchy.Count - 1) {
                SpiderEnded = true;
                OnChangeSignal.Dispatch(this);
                return false;
            }

            CurrentSeries++;
            OnChangeSignal.Dispatch(this);
            return true;
        }
    }
}

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Spider {
    using System;

    using UnityEngine;

    /// <summary>
    /// Represents a match with two teams from previous matches
    /// </summary>
    [Serializable]
    public class TwoTeamSpiderMatch : ASpiderMatch {
        /// <summary>
        /// Position of team 1 from previous match ("winner" or "looser")
        /// </summary>
        [SerializeField]
        protected MatchTeamPosition Team1Place;

        /// <summary>
        /// Position of team 2 from previous match ("winner" or "looser")
        /// </summary>
        [SerializeField]
        protected MatchTeamPosition Team2Place;

        /// <summary>
        /// Reference first team match
        /// </summary>
        [NonSerialized]
        protected ASpiderMatch Team1PrevMatch;

        /// <summary>
        /// Reference to second team match
        /// </summary>
        [NonSerialized]
        protected ASpiderMatch Team2PrevMatch;

        /// <summary>
        /// Match ID of first team match
        /// </summary>
        [SerializeField]
        protected string PrevTeam1;

        /// <summary>
        /// Match ID of second team match
        /// </summary>
        [SerializeField]
        protected string PrevTeam2;

        /// <summary>
        /// First Team ID
        /// </summary>
        public override string Team1ID {
            get {
                return Team1PrevMatch != null ? Team1PrevMatch.GetTeamAtPosition(Team1Place) : null;
            }
        }

        /// <summary>
        /// Second Team ID
        /// </summary>
        public override string Team2ID {
            get {
                return Team2PrevMatch != null ? Team2PrevMatch.GetTeamAtPosition(Team2Place) : null;
            }
        }

        /// <summary>
        /// Links this match to the matches its teams come from
        /// </summary>
        /// <param name="matchGetter">Getter for getting specified match just by Id</param>
        /// <returns>Were both previous matches found?</returns>
        public override bool LinkToDependentMatches(SpiderMatchGetter matchGetter) {
            base.LinkToDependentMatches(matchGetter);

            Team1PrevMatch = matchGetter(PrevTeam1);
            Team2PrevMatch = matchGetter(PrevTeam2);

            if (Team1PrevMatch == null || Team2PrevMatch == null) {
                return false;
            }

            return true;
        }

        public string ToString(int indentLevel = 0) {
            string indent = string.Empty;
            for (int i = 0; i < indentLevel; i++) {
                indent += "\t";
            }
            string str = indent + "Match (ID:" + MatchID + ")\n";
            str += indent + "\tTeam 1: ";
            if (Team1ID != null) {
                str += Team1ID + " ";
            }

            str += "[" + Team1Place.ToString().ToLower() + " of \"" + Team1PrevMatch.MatchID + "\" match]\n";
            str += indent + "\tTeam 2: ";
            if (Team2ID != null) {
                str += Team2ID + " ";
            }

            str += "[" + Team2Place.ToString().ToLower() + " of \"" + Team2PrevMatch.MatchID + "\" match]\n";
            if (GetWinner() != null) {
                str += indent + "\tScore " + Team1Score + ":" + Team2Score + "\n";
                str += indent + "\tWinner: " + GetWinner() + "\n";
            }

            return str;
        }

        public TwoTeamSpiderMatch() {
        }

        public TwoTeamSpiderMatch(string matchID, string previousMatch1, string previousMatch2, MatchTeamPosition team1Place = MatchTeamPosition.Winner, MatchTeamPosition team2Place = MatchTeamPosition.Winner) : base(matchID) {
            PrevTeam1 = previousMatch1;
            Team1Place = team1Place;

            PrevTeam2 = previousMatch2;
            Team2Place = team2Place;
        }
    }
}

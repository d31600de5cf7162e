namespace Assets.ExternalAssets.DorlaVia.CupSystem.Spider {
    using System;

    using UnityEngine;

    /// <summary>
    /// Represents start match with two specified teams (not with teams taken from other matches)
    /// </summary>
    [Serializable]
    public class TwoTeamSpiderStartMatch : ASpiderMatch {
        /// <summary>
        /// First Team ID
        /// </summary>
        [SerializeField]
        protected string Team1;

        /// <summary>
        /// Second Team ID
        /// </summary>
        [SerializeField]
        protected string Team2;

        /// <summary>
        /// First Team ID
        /// </summary>
        public override string Team1ID {
            get {
                return Team1;
            }
        }

        /// <summary>
        /// Second Team ID
        /// </summary>
        public override string Team2ID {
            get {
                return Team2;
            }
        }

        public string ToString(int indentLevel = 0) {
            string indent = string.Empty;
            for (int i = 0; i < indentLevel; i++) {
                indent += "\t";
            }
            string str = indent + "Match (ID:" + MatchID + ")\n";
            str += indent + "\tTeam 1: ";
            str += Team1 + "\n";
            str += indent + "\tTeam 2: ";
            str += Team2 + "\n";
            if (GetWinner() != null) {
                str += indent + "\tScore " + Team1Score + ":" + Team2Score + "\n";
                str += indent + "\tWinner: " + GetWinner() + "\n";
            }

            return str;
        }

        public TwoTeamSpiderStartMatch() {
        }

        public TwoTeamSpiderStartMatch(string matchID, string team1, string team2) : base(matchID) {
            Team1 = team1;
            Team2 = team2;
        }
    }
}

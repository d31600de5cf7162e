/*
 * Holds the result of one match between two teams whose IDs come from subclasses, and broadcasts
 * changes through a signal that carries the match itself. Scores and the played flag are
 * serialized fields. Each property setter, ResetScore, SetScore and GenerateScore writes them and
 * then dispatches the signal. The team-relative helpers compare a given ID with Team1ID first and
 * then Team2ID, and answer -1, null or false when the ID is in neither slot. A winner and a loser
 * exist only for a played match with unequal scores.
 */
using System;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Spider
{
    [Serializable]
    public abstract class ASpiderMatch
    {
        [SerializeField]
        protected string _mID;
        [SerializeField]
        protected int _t1Score;
        [SerializeField]
        protected int _t2Score;
        [SerializeField]
        protected bool _played;

        public abstract string Team1ID { get; }
        public abstract string Team2ID { get; }

        /// <summary>
        /// Listeners receive the match instance that changed, after its fields have been written.
        /// </summary>
        private readonly Signal<ASpiderMatch> _onChangeSignal = new Signal<ASpiderMatch>();

        /// <summary>
        /// Leaves every field at its default and dispatches nothing.
        /// </summary>
        protected ASpiderMatch()
        {
        }

        /// <summary>
        /// ResetScore runs here so that a new match starts unplayed at 0:0; no listener can be
        /// attached yet when it dispatches.
        /// </summary>
        protected ASpiderMatch(string mID)
        {
            _mID = mID;
            ResetScore();
        }

        public Signal<ASpiderMatch> OnChangeSignal
        {
            get { return _onChangeSignal; }
        }

        public void ResetScore()
        {
            _t1Score = 0;
            _t2Score = 0;
            _played = false;
            OnChangeSignal.Dispatch(this);
        }

        public string MatchID
        {
            get { return _mID; }
        }

        public int Team1Score
        {
            get { return _t1Score; }
            set
            {
                _t1Score = value;
                OnChangeSignal.Dispatch(this);
            }
        }

        public int Team2Score
        {
            get { return _t2Score; }
            set
            {
                _t2Score = value;
                OnChangeSignal.Dispatch(this);
            }
        }

        public bool Played
        {
            get { return _played; }
            set
            {
                _played = value;
                OnChangeSignal.Dispatch(this);
            }
        }

        /// <summary>
        /// Returns -1 when teamID is in neither slot; in match "A" vs "B", asking for "B" returns
        /// Team2Score.
        /// </summary>
        public int GetTeamScore(string teamID)
        {
            if (Team1ID == teamID) return Team1Score;
            if (Team2ID == teamID) return Team2Score;
            return -1;
        }

        public int GetOpponentScore(string teamID)
        {
            if (Team1ID == teamID) return Team2Score;
            if (Team2ID == teamID) return Team1Score;
            return -1;
        }

        /// <summary>
        /// Writes both scores from the given team's point of view: for the team in slot 2 with
        /// teamScore 3 and opponentScore 1, _t1Score becomes 1 and _t2Score becomes 3. Writing the
        /// fields directly fires the signal once instead of once per property. Returns false and
        /// changes nothing for an unknown team.
        /// </summary>
        public bool SetScore(string teamID, int teamScore, int opponentScore, bool played)
        {
            if (Team1ID == teamID)
            {
                _t1Score = teamScore;
                _t2Score = opponentScore;
                _played = played;
                OnChangeSignal.Dispatch(this);
                return true;
            }
            if (Team2ID == teamID)
            {
                _t1Score = opponentScore;
                _t2Score = teamScore;
                _played = played;
                OnChangeSignal.Dispatch(this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Goes through the property so that one signal fires; the played flag is not touched.
        /// </summary>
        public bool SetTeamScore(string teamID, int score)
        {
            if (Team1ID == teamID)
            {
                Team1Score = score;
                return true;
            }
            if (Team2ID == teamID)
            {
                Team2Score = score;
                return true;
            }
            return false;
        }

        public bool SetOpponentScore(string teamID, int score)
        {
            if (Team1ID == teamID)
            {
                Team2Score = score;
                return true;
            }
            if (Team2ID == teamID)
            {
                Team1Score = score;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the teamID of the opponent.
        /// </summary>
        /// <param name="teamID">teamID to search the opponent of.</param>
        /// <returns>Opponent teamID or null if team doesn't play on this game.</returns>
        public string GetOpponent(string teamID)
        {
            if (Team1ID == teamID) return Team2ID;
            if (Team2ID == teamID) return Team1ID;
            return null;
        }

        /// <summary>
        /// Random.Range with int arguments excludes the maximum, so the default 8 yields 0 to 7
        /// goals per side. Played is not set, and a draw leaves GetWinner returning null.
        /// </summary>
        public void GenerateScore(int maxGoals = 8)
        {
            _t1Score = UnityEngine.Random.Range(0, maxGoals);
            _t2Score = UnityEngine.Random.Range(0, maxGoals);
            OnChangeSignal.Dispatch(this);
        }

        public delegate ASpiderMatch SpiderMatchGetter(string matchID);

        /// <summary>
        /// The base implementation only checks the getter, throwing when it is null, and reports
        /// success.
        /// </summary>
        public virtual bool LinkToDependentMatches(SpiderMatchGetter matchGetter)
        {
            if (matchGetter == null)
                throw new Exception("[ASpiderMatch] matchGetter is null!");

            return true;
        }

        /// <summary>
        /// Returns null for an unplayed or drawn match. A played match ending 2:1 gives Team1ID as
        /// Winner and Team2ID as Looser; any other enum value throws.
        /// </summary>
        public string GetTeamAtPosition(MatchTeamPosition position)
        {
            if (!_played || _t1Score == _t2Score) return null;

            switch (position)
            {
                case MatchTeamPosition.Winner:
                    return _t1Score > _t2Score ? Team1ID : Team2ID;
                case MatchTeamPosition.Looser:
                    return _t1Score > _t2Score ? Team2ID : Team1ID;
                default:
                    throw new ArgumentOutOfRangeException("position");
            }
        }

        public string GetWinner()
        {
            return GetTeamAtPosition(MatchTeamPosition.Winner);
        }

        public string GetLooser()
        {
            return GetTeamAtPosition(MatchTeamPosition.Looser);
        }
    }
}

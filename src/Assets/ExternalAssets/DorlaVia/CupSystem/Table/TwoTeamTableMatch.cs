/*
 * Stores one match between two table players as serialized scores plus a played flag, and works
 * out the winner and loser from those scores on demand. The result is cached in two non-serialized
 * fields. Every score setter and ResetScore clears that cache, so the next GetWinner or GetLooser
 * call compares the scores again. A tie leaves both sides Undefined. CompleteBySurrender raises
 * one player's score through the setter until the surrendering player reads back as the loser.
 */
using System;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table
{
	[Serializable]
	public class TwoTeamTableMatch
	{
		[SerializeField]
		protected int _p1Score;

		[SerializeField]
		protected int _p2Score;

		[SerializeField]
		protected bool _played;

		/// <summary>
		/// Not serialized, so the winner and loser cache is not saved with the match and is rebuilt
		/// from the two scores.
		/// </summary>
		[NonSerialized]
		protected TablePlayerIndex _winner;

		[NonSerialized]
		protected TablePlayerIndex _looser;

		/// <summary>
		/// Evaluate by comparing match scores
		/// </summary>
        public TablePlayerIndex GetWinner()
        {
	        // Any side other than Undefined is a cached result from an earlier call; the score
	        // setters reset it whenever a score changes.
	        if (_winner != TablePlayerIndex.Undefined) return _winner;

	        if (_p1Score > _p2Score)
	        {
		        _winner = TablePlayerIndex.Player1;
		        _looser = TablePlayerIndex.Player2;
		        return _winner;
	        }
	        if (_p2Score > _p1Score)
	        {
		        _winner = TablePlayerIndex.Player2;
		        _looser = TablePlayerIndex.Player1;
		        return _winner;
	        }
	        // On a tie such as 2-2 nothing is cached, so every later call compares the scores
	        // again.
	        return TablePlayerIndex.Undefined;
        }

		/// <summary>
		/// Evaluate by comparing match scores
		/// </summary>
		public TablePlayerIndex GetLooser()
        {
	        // Shares the cache with GetWinner: a call to either method fills in both fields, so
	        // the other method then returns straight from its cache.
	        if (_looser != TablePlayerIndex.Undefined) return _looser;

	        if (_p1Score > _p2Score)
	        {
		        _winner = TablePlayerIndex.Player1;
		        _looser = TablePlayerIndex.Player2;
		        return _looser;
	        }
	        if (_p2Score > _p1Score)
	        {
		        _winner = TablePlayerIndex.Player2;
		        _looser = TablePlayerIndex.Player1;
		        return _looser;
	        }
	        return TablePlayerIndex.Undefined;
        }

        public int Player1Score
		{
			get { return _p1Score; }
			set
			{
				// Clears both cached sides before the new score lands, so a stale winner can never
				// outlive a score change.
				_winner = _looser = TablePlayerIndex.Undefined;
				_p1Score = value;
			}
		}

		public int Player2Score
		{
			get { return _p2Score; }
			set
			{
				_winner = _looser = TablePlayerIndex.Undefined;
				_p2Score = value;
			}
		}

		public bool Played
		{
			get { return _played; }
			set { _played = value; }
		}

		public void ResetScore()
		{
			_winner = _looser = TablePlayerIndex.Undefined;
			_p1Score = _p2Score = 0;
			_played = false;
		}

		/// <summary>
		/// Values other than Player1 or Player2 are ignored.
		/// </summary>
		public void CompleteBySurrender(TablePlayerIndex loosingTablePlayerIndex)
		{
			if (loosingTablePlayerIndex == TablePlayerIndex.Player1)
			{
				// Adds one point at a time and stops once the surrendering player is the loser; for
				// example, 3-3 becomes 3-4 after one pass.
				while (GetLooser() != TablePlayerIndex.Player1)
				{
					Player2Score++;
					Played = true;
				}
			}
			else if (loosingTablePlayerIndex == TablePlayerIndex.Player2)
			{
				while (GetLooser() != TablePlayerIndex.Player2)
				{
					Player1Score++;
					Played = true;
				}
			}
		}
	}
}

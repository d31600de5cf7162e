/*
 * Creates one leaderboard object per board and maps each LeaderboardType to its board. The global,
 * country and player boards all read the "MPPoints" statistic, and each tournament board reads its
 * own statistic. When the player-centred board finishes loading, it finds the current player's
 * entry and copies the rank and score into PlayfabManager. After that it marks the board loaded
 * and advances loading progress.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core;

namespace Assets.Scripts.Playfab
{
	using Assets.Scripts.Playfab.Data;

	public class Leaderboards
	{
		public Leaderboard Global;
		public Leaderboard Player;
		public Leaderboard Country;


		public Leaderboard TournamentDaily;
		public Leaderboard TournamentWeekly;
		public Leaderboard TournamentMonthly;

		private Dictionary<LeaderboardType, Leaderboard> LeaderboardByType;

		public Leaderboards()
		{
			Global = new Leaderboard("MPPoints", false, 100, false);
			Country = new Leaderboard("MPPoints", true, 100, true);
			Player = new Leaderboard("MPPoints", true, 20, false);

			TournamentDaily = new Leaderboard("tournament_daily_score", false, 100, false);
			TournamentWeekly = new Leaderboard("tournament_weekly_score", false, 100, false);
			TournamentMonthly = new Leaderboard("tournament_monthly_score", false, 100, false);


			// The listener is registered in the constructor, so it fires on every later load of
			// the player board.
			Player.SignalOnLoaded.AddListener(OnPlayerLeaderboardLoaded);
			
			// LeaderboardType.none maps to null, so GetLeaderboard returns null for it instead of
			// throwing.
			LeaderboardByType = new Dictionary<LeaderboardType, Leaderboard>
			{ 
				{LeaderboardType.Global, Global},
				{LeaderboardType.YourPos, Player},
				{LeaderboardType.Country, Country},
				
				{LeaderboardType.TournamentDaily, TournamentDaily},
				{LeaderboardType.TournamentWeekly, TournamentWeekly},
				{LeaderboardType.TournamentMonthly, TournamentMonthly},
				
				{LeaderboardType.none, null}
			};
		}	

		public static Leaderboards Instance
		{
			get { return Singleton<PlayfabManager>.Instance.Leaderboards; }
		}

		private void OnPlayerLeaderboardLoaded()
		{
			foreach(PlayFab.ClientModels.PlayerLeaderboardEntry entry in Player.Entries)
			{
				if (entry.PlayFabId == Singleton<PlayfabManager>.Instance.PlayfabId)
				{
					// The previous rank is saved only after an earlier load, so on the first load
					// LastPlayerPosition is left untouched.
					if (PlayfabManager.bPlayerLeaderboardLoaded)
					{
						Singleton<PlayfabManager>.Instance.LastPlayerPosition = Singleton<PlayfabManager>.Instance.PlayerPosition;
					}
					// Entry positions are zero-based, so position 0 is stored as rank 1.
					Singleton<PlayfabManager>.Instance.PlayerPosition = entry.Position + 1;
					Singleton<PlayfabManager>.Instance.Crowns = entry.StatValue;
					break;
				}
			}
			// The flag and progress update run even when the player is not among the entries,
			// leaving position and crowns unchanged.
			PlayfabManager.bPlayerLeaderboardLoaded = true;
			Singleton<PlayfabManager>.Instance.UpdateLoadingProgress();
		}

		public Leaderboard GetLeaderboard(LeaderboardType type)
		{
			// A type missing from the map throws KeyNotFoundException.
			return LeaderboardByType[type];
		}
	}
}

using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using UnityEngine;

namespace Assets.Scripts.Windows.Leagues
{
    public class LeagueProgressDisplay : MonoBehaviour
    {
        /// <summary>
        /// The highest league, from the one at firstLeagueIndex on, whose crowns the given crowns reach.
        /// </summary>
        public static MultiplayerLeague GetLeagueByCrowns(int crowns, int firstLeagueIndex)
        {
            var leagues = MultiplayerLeaguesManager.Instance.Seasons;
            MultiplayerLeague league = (MultiplayerLeague)leagues[firstLeagueIndex];
            for (int i = firstLeagueIndex + 1; i < leagues.Count && ((MultiplayerLeague)leagues[i]).CrownsToUnlock <= crowns; i++)
            {
                league = (MultiplayerLeague)leagues[i];
            }

            return league;
        }
    }
}

/*
 * Shows the player's monthly tournament statistic from the leaderboards, with a placeholder until
 * the entry is known. When auto-update is on it listens for the tournament's own-position refresh
 * signal and redraws each time that signal fires.
 */
using Assets.Scripts.Playfab;
using static Assets.Scripts.Playfab.Leaderboards;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.HUD
{
    public class TokensDisplayPlayer : MonoBehaviour
    {
        public Text TokensText;
        /// <summary>
        /// Read separately in OnEnable and OnDisable, so changing it while enabled leaves adding
        /// and removing the listener out of step.
        /// </summary>
        public bool bAutoUpdate = true;

        private void OnEnable()
        {
            if (bAutoUpdate)
                Leaderboards.Instance.TournamentMonthly.SignalOnOwnPositionRefreshed.AddListener(UpdateValue);
            UpdateValue();
        }

        private void OnDisable()
        {
            if (bAutoUpdate)
                Leaderboards.Instance.TournamentMonthly.SignalOnOwnPositionRefreshed.RemoveListener(UpdateValue);
        }

        private void UpdateValue()
        {
            PlayFab.ClientModels.PlayerLeaderboardEntry playerLeaderboardEntry = Leaderboards.Instance.TournamentMonthly.OwnEntry;
            // With no entry yet, "---" is shown and a server refresh is requested; only when
            // auto-update is on does the refresh signal call this method again to show the value.
            if (playerLeaderboardEntry == null)
            {
                TokensText.text = "---";
                Leaderboards.Instance.TournamentMonthly.UpdateFromServer();
            }
            else TokensText.text = playerLeaderboardEntry.StatValue.ToString();
        }
    }
}

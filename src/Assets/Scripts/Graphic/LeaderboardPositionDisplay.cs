/*
 * Shows the player's own rank on a chosen leaderboard type as "#n", or "---" when no rank is
 * known. The leaderboard is looked up on first use from the shared Leaderboards instance and then
 * cached. On enable, the display shows the current value and subscribes to the own-position
 * refresh signal. It asks for a server update only when the data is not recent and no load of the
 * board or of the own position is running.
 */
using Assets.Scripts.Playfab;
using Assets.Scripts.Playfab.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic
{
    public class LeaderboardPositionDisplay : MonoBehaviour
    {
        public LeaderboardType LeaderboardType;
        public Text PositionDisplay;

        private Leaderboard _leaderboard;
        private Leaderboard Leaderboard
        {
            get
            {
                if (_leaderboard == null)
                {
                    _leaderboard = Leaderboards.Instance.GetLeaderboard(LeaderboardType);
                }

                return _leaderboard;
            }
        }

        private void OnEnable()
        {
            RefreshPosition();
            Leaderboard.SignalOnOwnPositionRefreshed.AddListener(RefreshPosition);
            if (!Leaderboard.IsLoadedAndRecent && !Leaderboard.IsLoading && !Leaderboard.IsLoadingOwnPosition)
            {
                Leaderboard.UpdateFromServer();
            }
        }

        private void OnDisable()
        {
            Leaderboard.SignalOnOwnPositionRefreshed.RemoveListener(RefreshPosition);
        }

        private void RefreshPosition()
        {
            if (Leaderboard.OwnEntry != null && Leaderboard.OwnEntry.Position >= 0)
            {
                // Position is zero-based, so position 0 shows "#1".
                PositionDisplay.text = "#" + (Leaderboard.OwnEntry.Position + 1);
            }
            else
            {
                PositionDisplay.text = "---";
            }
        }
    }
}

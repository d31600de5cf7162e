/*
 * Shows the right-side opponent's name in a text field. In campaign matches the name comes from
 * the card definition of the player the right controller currently has selected, translated
 * through the localization system, and it follows every later selection through the
 * OnPlayerSelected event. In any other match the name is read once from the PlayFab manager's
 * opponent name when the component is enabled.
 */
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Playfab;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.HUD
{
    public class NameDisplayOpponent : MonoBehaviour
    {
        public Text NameText;
        public MatchManager MatchManager;

        /// <summary>
        /// Public and also called from OnEnable, so it may run more than once on the same instance.
        /// </summary>
        public void Initialize()
        {
            if (MatchManager.Settings is CampaignLevelSettings)
            {
                UpdatePlayerName(MatchManager.PlayerRightController.CurrentPlayer, null);

                // Removing before adding keeps exactly one subscription however many times
                // Initialize runs.
                MatchManager.PlayerRightController.OnPlayerSelected -= UpdatePlayerName;
                MatchManager.PlayerRightController.OnPlayerSelected += UpdatePlayerName;
            }
            else NameText.text = PlayfabManager.Instance.OpponentName;
        }

        private void OnEnable()
        {
            Initialize();
        }

        private void OnDisable()
        {
            // Mirrors the subscription condition in Initialize, since only campaign mode ever
            // subscribed.
            if (MatchManager.Settings is CampaignLevelSettings)
                MatchManager.PlayerRightController.OnPlayerSelected -= UpdatePlayerName;
        }

        /// <summary>
        /// The previous player is ignored; only the newly selected player's card decides the text.
        /// </summary>
        private void UpdatePlayerName(MatchPlayer player, MatchPlayer prev)
        {
            CardID cardID = player.CardID;

            NameText.text = LeveledCardPresets.Instance.GetCardDefinition(cardID).NameTerm.GetTranslation();
        }
    }
}

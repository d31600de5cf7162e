/*
 * Writes team choices to the backend's user data as strings. The selected card goes under a single
 * key. All eight team positions, four main and four alternate, are read from the campaign data and
 * sent together in one request. Both writes go through one helper that does not wait for an answer
 * and only logs a failure.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.LeveledCards.Presets;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace Assets.Scripts.Playfab
{
    // Keeps the player's team and selected card on the backend, in the player's user data.
    public class InventoryServer : Singleton<InventoryServer>
    {
        public void UpdateSelectedCard(CardID cardID)
        {
            // The enum's ToString stores the card's member name, not its number.
            Send(new Dictionary<string, string> { { "SelectedCard", cardID.ToString() } });
        }

        public void SavePositions()
        {
            var team = GlobalData.CampaignGlobalData;
            Send(new Dictionary<string, string>
            {
                { "Attacker", team.AttackerEnumID.ToString() },
                { "Midfielder", team.MidfielderEnumID.ToString() },
                { "Defender", team.DefenderEnumID.ToString() },
                { "GoalKeeper", team.GoalKeeperEnumID.ToString() },
                { "AltAttacker", team.AltAttackerEnumID.ToString() },
                { "AltMidfielder", team.AltMidfielderEnumID.ToString() },
                { "AltDefender", team.AltDefenderEnumID.ToString() },
                { "AltGoalKeeper", team.AltGoalKeeperEnumID.ToString() }
            });
        }

        private static void Send(Dictionary<string, string> data)
        {
            // The success callback is empty, so no caller learns when the write lands. An error is
            // only logged, and the local data stays as it was.
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = data }, result => { },
                error => Debug.LogError("InventoryServer: " + error.GenerateErrorReport()));
        }
    }
}

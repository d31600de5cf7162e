using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.Scripts.Objects.Chests;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem
{
    // A multiplayer league: reached with its number of crowns (trophy points).
    [Serializable]
    public class MultiplayerLeague : SoccerSeason
    {
        public int CrownsToUnlock;
        public Sprite LeagueIcon;
        public RandomChestDefinition RandomChestDefinition;
    }
}

/*
 * Adds multiplayer arena tuning to a season match as plain serialized fields that the Inspector
 * can edit; the class has no behavior of its own.
 */
using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.Scripts.Objects.LevelObjects;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem
{
    [Serializable]
    public class MultiplayerArena : ASeasonMatch
    {
        public PowerUpPreset PowerUpPreset;
        /// <summary>
        /// The attribute only limits the Inspector slider to 1–4; code can still assign values
        /// outside that range.
        /// </summary>
        [Range(1f,4f)]
        public float OpponentScale = 1f;
        public float GravityMultiplier = 1f;
        public int MaxPowerUps = 2;
        public int OpponentShields = 5;
        public List<LevelObjectID> LevelObjects = new List<LevelObjectID>();
    }
}

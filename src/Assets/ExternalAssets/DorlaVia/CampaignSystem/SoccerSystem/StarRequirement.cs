/*
 * A serializable pair of a requirement kind and an integer value; Unity can store and edit it
 * through its public fields.
 */
using System;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
    [Serializable]
    public class StarRequirement
    {
        public enum Requirement
        {
            Win,
            MinScoredGoals,
            MaxOpponentGoals,
            MaxPlayersEliminated
        }

        public Requirement RequirementType;
        public int RequirementValue;
    }
}

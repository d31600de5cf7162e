/*
 * A campaign soccer match with its opponent, power-up and level-object settings, its own
 * saved-data type, and unlocking driven by requirements. Linking subscribes to each enabled star
 * requirement, so a change in any of them rechecks all three and marks the data unlocked once all
 * three report being met.
 */
using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.Scripts.Objects.LevelObjects;
using Assets.Scripts.Objects.Player;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
    [Serializable]
    public class SoccerMatch : ASeasonMatch
    {
        public MatchUnlockRequirement MatchRequirement = new MatchUnlockRequirement();
        public CrownsRequirement CrownsRequirement = new CrownsRequirement();
        public int[] OpponentLevels;
        public float OpponentScale = 1f;
        public int MaxPowerUps;
        public int BaseShields;
        public AIPreset AIPreset = AIPreset.Default();
        public List<LevelObjectID> LevelObjects = new List<LevelObjectID>();

        protected override ASeasonMatchSO CreateMatchSO()
        {
            return new SoccerMatchSO();
        }

        public override void LinkRequirementObjects(ACampaignsManager aCampaignsManager)
        {
            base.LinkRequirementObjects(aCampaignsManager);
            // CrownsRequirement is not in this set, so it is not linked here.
            foreach (SeasonStarRequirement requirement in new SeasonStarRequirement[] { SeasonRequirement, MatchRequirement, TotalStarRequirement })
            {
                if (requirement != null && requirement.Enabled)
                {
                    // Removing the handler before adding it keeps one subscription per requirement
                    // when linking runs more than once.
                    requirement.OnUnlockEvent -= OnRequirementsChange;
                    requirement.OnUnlockEvent += OnRequirementsChange;
                    requirement.LinkToSourceObject(aCampaignsManager);
                }
            }
        }

        //The match unlocks once every enabled requirement is met
        private void OnRequirementsChange()
        {
            // This only ever sets Unlocked to true, never back to false, and does nothing when
            // there is no data. Setting it fires the data's Unlock event, which this match
            // forwards to the manager.
            if (MatchSO != null && SeasonRequirement.Unlocked && MatchRequirement.Unlocked && TotalStarRequirement.Unlocked)
            {
                MatchSO.Unlocked = true;
            }
        }
    }
}

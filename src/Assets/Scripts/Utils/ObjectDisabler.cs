/*
 * Shows or hides its objects by two optional conditions: a minimum number of matches played, and
 * whether a given season match is unlocked. It reevaluates when the leagues manager reports a
 * match unlock. Every condition that is switched on must pass for SetObjects to get true, and the
 * return value tells the caller whether the objects were hidden.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using ChangeType = Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;

using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using UnityEngine;
using Assets.Scripts.Playfab;

namespace Assets.Scripts.Utils
{
    public class ObjectDisabler : AObjectDisabler
    {
        [Header("Conditions")]
        public bool CheckMinMatchesPlayed;

        [ConditionalHide("CheckMinMatchesPlayed")]
        public int MatchesPlayedRequired;

        public bool CheckSpecificMatchUnlock;

        [ConditionalHide("CheckSpecificMatchUnlock")]
        public SeasonPresetID SeasonPresetID;

        [ConditionalHide("CheckSpecificMatchUnlock")]
        public CampaignMatchPresetID MatchPresetID;

        protected override void RegisterListeners()
        {
            MultiplayerLeaguesManager.Instance.OnDataChangeEvent += OnCampaignDataChanged;
        }

        protected override void UnregisterListeners()
        {
            MultiplayerLeaguesManager.Instance.OnDataChangeEvent -= OnCampaignDataChanged;
        }

        /// <summary>
        /// Only MatchUnlock changes trigger a reevaluation, and only when the unlock condition is
        /// in use; other change types are ignored.
        /// </summary>
        void OnCampaignDataChanged(ChangeType.CampaignGlobalChangeType changeType)
        {
            switch (changeType)
            {
                case ChangeType.CampaignGlobalChangeType.MatchUnlock:
                    if (CheckSpecificMatchUnlock)
                    {
                        Reevaluate();
                    }
                    break;
            }
        }

        /// <summary>
        /// returns true if has some objects disabled
        /// </summary>
        public override bool Reevaluate()
        {
            bool someDisabled = false;

            if (CheckMinMatchesPlayed)
            {
                someDisabled = CheckStarsCondition();
            }

            // The unlock check runs only if the played-matches check passed. Example:
            // MatchesPlayedRequired 5 with 5 played gives 5 < 5 false, so the season match is
            // looked up next.
            if (!someDisabled && CheckSpecificMatchUnlock)
            {
                someDisabled = CheckMatchDisableCondition();
            }
            
            SetObjects(!someDisabled);
            
            return someDisabled;
        }

        private bool CheckMatchDisableCondition()
        {
            ASeasonMatch match = ACampaignsManager.MainManager.GetSeasonMatch(this.SeasonPresetID.Value, this.MatchPresetID.Value);
            // A match the manager cannot find counts the same as a locked one and hides the
            // objects.
            if (match == null || !match.IsUnlocked)
            {
                return true;
            }
            return false;
        }

        private bool CheckStarsCondition()
        {
            return GlobalData.StatsData.MatchesPlayed < MatchesPlayedRequired;            
        }
    }
}

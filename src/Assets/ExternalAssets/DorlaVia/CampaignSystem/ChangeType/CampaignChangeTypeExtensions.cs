/*
 * Converts change kinds from one layer of the campaign system to the next. Match and campaign
 * changes reported by the scriptable-object layer become runtime match and campaign change kinds.
 * Those runtime kinds, and reward change kinds, are then folded into the single
 * CampaignGlobalChangeType. A typical chain runs CampMatchSOChangeType.Unlock to
 * CampaignMatchChangeType.LockStateChanged and then to CampaignGlobalChangeType.MatchUnlock. In
 * each method, any value without a case falls through to the Explicit member of the target enum.
 */
namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType
{
    public static class CampaignChangeTypeExtensions
    {
        public static CampaignMatchChangeType ToCampaignMatchType(this CampMatchSOChangeType value)
        {
            switch (value)
            {
                case CampMatchSOChangeType.Unlock:
                    // An unlock becomes a general lock-state change, so a consumer of this value
                    // cannot tell locking from unlocking.
                    return CampaignMatchChangeType.LockStateChanged;
                case CampMatchSOChangeType.Stars:
                    return CampaignMatchChangeType.Stars;
            }

            // Any input without a case, including an Explicit input, lands here, so a new enum
            // member needs its own case to avoid becoming Explicit.
            return CampaignMatchChangeType.Explicit;
           
        }
        public static CampaignChangeType ToCampaignType(this CampaignSOChangeType value)
        {
            switch (value)
            {
                case CampaignSOChangeType.Unlock:
                    return CampaignChangeType.Unlock;
                case CampaignSOChangeType.Complete:
                    return CampaignChangeType.Complete;
                case CampaignSOChangeType.Stars:
                    return CampaignChangeType.Stars;
            }

            return CampaignChangeType.Explicit;
           
        }
        /// <summary>
        /// Runtime match changes get the Match-prefixed global kinds, which keeps them apart from
        /// campaign-level unlocks and stars.
        /// </summary>
        public static CampaignGlobalChangeType ToCampaignGlobalType(this CampaignMatchChangeType value)
        {
            switch (value)
            {
                case CampaignMatchChangeType.LockStateChanged:
                    return CampaignGlobalChangeType.MatchUnlock;
                case CampaignMatchChangeType.Stars:
                    return CampaignGlobalChangeType.MatchStars;
            }

            return CampaignGlobalChangeType.Explicit;
           
        }
        public static CampaignGlobalChangeType ToCampaignGlobalType(this CampaignChangeType value)
        {
            switch (value)
            {
                case CampaignChangeType.Unlock:
                    return CampaignGlobalChangeType.CampaignUnlock;
                case CampaignChangeType.Complete:
                    return CampaignGlobalChangeType.CampaignCompleted;
                case CampaignChangeType.Stars:
                    // Campaign star changes are reported globally as season stars, not as a
                    // campaign-level stars kind.
                    return CampaignGlobalChangeType.SeasonStars;
            }

            return CampaignGlobalChangeType.Explicit;
           
        }
      public static CampaignGlobalChangeType ToCampaignGlobalType(this CampaignRewardChangeType value)
        {
            switch (value)
            {
                case CampaignRewardChangeType.Unlocked:
                    return CampaignGlobalChangeType.RewardUnlocked;
                case CampaignRewardChangeType.Claimed:
                    return CampaignGlobalChangeType.RewardClaimed;
            }

            // Reward values other than Unlocked and Claimed collapse to Explicit.
            return CampaignGlobalChangeType.Explicit;
           
        }
    }
}

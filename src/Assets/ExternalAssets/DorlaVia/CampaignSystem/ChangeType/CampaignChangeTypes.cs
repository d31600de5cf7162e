/*
 * Names what changed at each level: a match's saved data, a match, a season, a season reward, and
 * the whole campaign. Matches and seasons convert their own kind into CampaignGlobalChangeType
 * before the manager dispatches it.
 */
namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType
{
    public enum CampMatchSOChangeType
    {
        Unlock,
        Stars
    }

    public enum CampaignMatchChangeType
    {
        LockStateChanged,
        Stars,
        Explicit
    }

    public enum CampaignChangeType
    {
        Unlock,
        Complete,
        Stars,
        Explicit
    }

    public enum CampaignRewardChangeType
    {
        Unlocked,
        Claimed,
        Explicit
    }

    public enum CampaignGlobalChangeType
    {
        NONE,
        MatchUnlock,
        MatchStars,
        Explicit,
        CampaignUnlock,
        CampaignCompleted,
        SeasonStars,
        RewardUnlocked,
        RewardClaimed,
        TotalStars
    }
}

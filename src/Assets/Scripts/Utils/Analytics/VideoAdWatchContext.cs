namespace Assets.Scripts.Utils.Analytics
{
    // Logged through ToString, so the names are the texts analytics shows.
    public enum VideoAdWatchContext
    {
        FreeCoinsDouble,
        FreeCommonCard,
        FreeRareCard,
        PiggyFeed,
        PostMatchReward,
        PostFriendlyMatchReward,
        RewardedChestGift
    }
}

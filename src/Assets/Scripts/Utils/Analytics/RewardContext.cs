namespace Assets.Scripts.Utils.Analytics
{
    // Logged through ToString; the tournament ones are prefixes that callers complete with the rank.
    public enum RewardContext
    {
        level_up,
        piggy_bank,
        shop,
        tournament_daily_,
        tournament_weekly_,
        tournament_monthly_
    }
}

/*
 * Six leaderboard kinds, three of them tournament periods, plus none.
 */
namespace Assets.Scripts.Playfab
{
    public enum LeaderboardType
    {
        Global,
        YourPos,
        Country,
        TournamentDaily,
        TournamentWeekly,
        TournamentMonthly,
        none
    }
}

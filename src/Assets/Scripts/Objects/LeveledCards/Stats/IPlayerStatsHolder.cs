/*
 * Exposes a holder's current player stats and its settable original stats.
 */
namespace Assets.Scripts.Objects.LeveledCards.Stats
{
    public interface IPlayerStatsHolder
    {
        PlayerStats PlayerStats { get; }
        PlayerStats OriginalPlayerStats { get; set; }
    }
}

/*
 * The five kinds of target a special ability can aim at.
 */
namespace Assets.Scripts.Objects.SpecialAbility
{
    public enum SpecialAbilityTarget
    {
        Self,
        OwnTeam,
        ActiveOpponent,
        OpponentTeam,
        ActiveTeammate
    }
}

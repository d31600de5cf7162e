/*
 * Two ways a special ability can level: Value or Limit.
 */
namespace Assets.Scripts.Objects.SpecialAbility
{
    public enum SpecialAbilityLevelingType
    {
        Value,
        Limit
    }
}

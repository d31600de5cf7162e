/*
 * Seven special-ability triggers: goals, health changes, hits on players or power-ups, or Passive.
 */
namespace Assets.Scripts.Objects.SpecialAbility
{
    public enum SpecialAbilityTrigger
    {
        OnGoalReceived,
        OnGoalScored,
        OnHealthChanged,
        OnHitOpponent,
        OnHitReceived,
        Passive,
        OnHitPowerup
    }
}

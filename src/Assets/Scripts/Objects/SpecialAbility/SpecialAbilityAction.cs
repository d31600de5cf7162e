/*
 * The sixteen actions a special ability can carry out, from Frenzy to Voodoo.
 */
namespace Assets.Scripts.Objects.SpecialAbility
{
    public enum SpecialAbilityAction
    {
        Frenzy,
        Cripple,
        Vitalize,
        Protection,
        DrainLife,
        Neutralize,
        Replenish,
        Aid,
        HeatUp,
        Tamper,
        Rage,
        Reinforce,
        PoisonCloud,
        Revive,
        Resilience,
        Voodoo
    }
}

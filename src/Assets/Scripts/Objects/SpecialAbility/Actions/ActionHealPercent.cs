/*
 * Heals by rate as a fraction of HealthMax, clamped to between 0 and HealthMax. For example, rate
 * 0.2 and max 50 add 10.
 */
using Assets.Scripts.HUD;
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionHealPercent : AAction
    {
        public ActionHealPercent(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null || target.IsEliminated)
                return;
            float health = Mathf.Clamp(target.Health + (rate * target.HealthMax), 0, target.HealthMax);

            // The popup is shown only when the clamped gain is at least 1 health, for the current
            // player.
            if (target.IsCurrentPlayer && health >= target.Health + 1f)
            {
                target.PlayerController.AbilityEffectPopUp.EffectType = AbilityEffectPopUp.AbilityEffectType.Heal;
            }

            target.Health = health;
        }
    }
}

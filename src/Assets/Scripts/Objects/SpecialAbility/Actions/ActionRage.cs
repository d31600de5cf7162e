/*
 * Sets damage to StartingDamage scaled by missing health: StartingDamage times (1 + rate times
 * missing fraction). The value is recomputed each time and limit plays no part.
 */
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionRage : AAction
    {
        public ActionRage(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null)
                return;
            float percentMissing = 1 - (target.Health / target.HealthMax);
            // For example, starting 10, rate 1 and health 50 of 100 give 15.
            float damage = target.StartingDamage * (1 + (rate * percentMissing));

            if (target.IsCurrentPlayer)
            {
                target.PlayerController.AbilityEffectPopUp.ChangeDamage(Mathf.RoundToInt(damage - target.Damage));
            }

            target.Damage = damage;
        }
    }
}

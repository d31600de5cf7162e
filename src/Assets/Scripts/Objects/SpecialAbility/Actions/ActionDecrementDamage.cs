/*
 * Adds rate to the target's damage but never goes below limit. For example, damage 10, rate -3 and
 * limit 8 give max(7, 8) = 8.
 */
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionDecrementDamage : AAction
    {
        public ActionDecrementDamage(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null)
                return;
            float damage = Mathf.Max(target.Damage + rate, limit);

            if (target.IsCurrentPlayer)
            {
                // Runs before the assignment, so target.Damage still holds the old value and the
                // popup gets the rounded change, -2 in that example.
                target.PlayerController.AbilityEffectPopUp.ChangeDamage(Mathf.RoundToInt(damage - target.Damage));
            }

            target.Damage = damage;
        }
    }
}

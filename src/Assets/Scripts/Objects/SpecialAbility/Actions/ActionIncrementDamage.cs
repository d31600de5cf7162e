/*
 * Adds rate to damage but caps it at StartingDamage plus limit. For example, starting 10, limit 5,
 * damage 14 and rate 3 give min(17, 15) = 15.
 */
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionIncrementDamage : AAction
    {
        public ActionIncrementDamage(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null)
                return;
            float damage = Mathf.Min(target.Damage + rate, target.StartingDamage + limit);

            if (target.IsCurrentPlayer)
            {
                // Uses the old Damage, so the popup shows +1 in that example.
                target.PlayerController.AbilityEffectPopUp.ChangeDamage(Mathf.RoundToInt(damage - target.Damage));
            }

            target.Damage = damage;
        }
    }
}

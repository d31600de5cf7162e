/*
 * Adds rate to armor, clamped to between 0 and limit, so repeated applications stop at limit.
 */
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionReinforce : AAction
    {
        public ActionReinforce(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null)
                return;
            float armor = Mathf.Clamp(target.Armor + rate, 0, limit);

            if (target.IsCurrentPlayer)
            {
                // For example, armor 0.1, rate 0.15 and limit 0.2 give 0.2, and the popup gets +10
                // because the change is scaled by 100.
                target.PlayerController.AbilityEffectPopUp.ChangeArmor(Mathf.RoundToInt(100 * (armor - target.Armor)));
            }

            target.Armor = armor;
        }
    }
}

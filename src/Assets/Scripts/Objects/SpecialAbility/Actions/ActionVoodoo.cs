/*
 * Takes rate times the owning player's Damage from the target's health.
 */
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionVoodoo : AAction
    {
        public ActionVoodoo(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null || target.IsEliminated)
                return;
            // For example, rate 0.5 and owner damage 8 take away 4, and the result is clamped to
            // between 0 and HealthMax.
            float health = Mathf.Clamp(target.Health - rate * parentAbility.Player.Damage, 0, target.HealthMax);
            target.Health = health;
        }
    }
}

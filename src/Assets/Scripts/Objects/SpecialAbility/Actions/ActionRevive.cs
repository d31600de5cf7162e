/*
 * A special-ability action that brings an eliminated player back to life with part of their
 * maximum health, then sets the revive effect on that player's ability pop-up when there is one.
 */
using Assets.Scripts.HUD;
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionRevive : AAction
    {
        public ActionRevive(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            // A null target or one still in play is left alone.
            if (target == null || !target.IsEliminated)
                return;
            // rate × HealthMax, kept between 1 and HealthMax. For example, rate 0.3 with HealthMax
            // 200 revives at 60, and rate 0 still gives 1.
            target.Revive(Mathf.Clamp(rate * target.HealthMax, 1f, target.HealthMax));
            if (target.PlayerController.AbilityEffectPopUp != null)
            {
                target.PlayerController.AbilityEffectPopUp.EffectType = AbilityEffectPopUp.AbilityEffectType.Revive;
            }
        }
    }
}

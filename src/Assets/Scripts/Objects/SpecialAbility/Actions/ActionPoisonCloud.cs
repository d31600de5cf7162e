/*
 * Adds rate to a target's health, clamped to between 0 and HealthMax, and skips targets that are
 * eliminated or null.
 */
using Assets.Scripts.Data;
using Assets.Scripts.HUD;
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionPoisonCloud : AAction
    {
        public ActionPoisonCloud(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null || target.IsEliminated)
                return;
            // For example, health 3 with rate -5 clamps to 0.
            float health = Mathf.Clamp(target.Health + rate, 0, target.HealthMax);

            // The sound and the poison popup play on every application to the current player,
            // however much health changes.
            if (target.IsCurrentPlayer)
            {
                SoundManager.PlaySFX(SoundModel.Instance.EffectPoison, false);
                target.PlayerController.AbilityEffectPopUp.EffectType = AbilityEffectPopUp.AbilityEffectType.Poison;
            }

            target.Health = health;
        }
    }
}

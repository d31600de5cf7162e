/*
 * Base for special-ability actions. The constructor reads rate and limit from a card definition
 * and raises one of them by the ability level. Apply over an array calls the per-target Apply of
 * the subclass for each player, unless the action is disabled or the array is null. Subclasses may
 * override Remove to undo their effect.
 */
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public abstract class AAction
    {
        protected float rate;
        protected float limit;
        protected float nextLevel;
        protected SpecialAbility parentAbility;
        /// <summary>
        /// Implemented by each subclass to change a single player. It is reached only through the
        /// public array overload.
        /// </summary>
        protected abstract void Apply(MatchPlayer target);

        private bool _isEnabled = true;

        protected AAction(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel)
        {
            this.parentAbility = parentAbility;
            rate = cardDef.SpecialAbilityParamBase;
            limit = cardDef.SpecialAbilityLimit;
            int level = GetAbilityLevel(cardDef, playerLevel);
            SpecialAbilityLevelingType levelType = cardDef.SpecialAbilityLevelingType;
            float incrementValue = cardDef.SpecialAbilityLevelIncrement;
            // For example: base 0.1, increment 0.05, from-level 3 and player level 5 give level 2,
            // so rate becomes 0.2 and nextLevel 0.25. With any other leveling type, nothing is
            // raised and nextLevel stays 0.
            if (levelType == SpecialAbilityLevelingType.Value)
            {
                rate += level * incrementValue;
                nextLevel = rate + incrementValue;
            }
            else if (levelType == SpecialAbilityLevelingType.Limit)
            {
                limit += level * incrementValue;
                nextLevel = limit + incrementValue;
            }
        }

        public float Rate
        {
            get { return rate; }
        }

        public float Limit
        {
            get { return limit; }
        }

        public float NextLevel
        {
            get { return nextLevel; }
        }

        /// <summary>
        /// Gates only Apply; Remove still runs while disabled.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _isEnabled = enabled;
        }

        public virtual void Apply(MatchPlayer[] targets)
        {
            if (!_isEnabled || targets == null)
                return;
            foreach (MatchPlayer target in targets)
            {
                Apply(target);
            }
        }

        /// <summary>
        /// The default does nothing, for actions whose changes are not undone here.
        /// </summary>
        public virtual void Remove(MatchPlayer[] targets)
        {
        }

        /// <summary>
        /// Player levels below SpecialAbilityFromLevel give 0, so the base values apply unchanged.
        /// </summary>
        protected static int GetAbilityLevel(CardDefinition cardDef, int playerLevel)
        {
            return Mathf.Max(0, playerLevel - cardDef.SpecialAbilityFromLevel);
        }
    }
}

/*
 * Sets the outgoing goal multiplier to 1 + rate, so repeated applications do not stack.
 */
using Assets.Scripts.Objects.LeveledCards;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionTamper : AAction
    {
        public ActionTamper(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null)
                return;
            target.GoalMultiplierOutgoing = 1 + rate;
        }

        /// <summary>
        /// Resets the multiplier to 1 on the targets passed in, whatever the enabled flag says.
        /// </summary>
        public override void Remove(MatchPlayer[] targets)
        {
            foreach (MatchPlayer matchPlayer in targets)
            {
                matchPlayer.GoalMultiplierOutgoing = 1;
            }
        }
    }
}

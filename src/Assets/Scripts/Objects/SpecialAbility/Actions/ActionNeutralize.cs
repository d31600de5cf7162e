/*
 * Disables each target's special ability and records the target, so that Remove can re-enable
 * exactly those players.
 */
using System.Collections.Generic;
using Assets.Scripts.Objects.LeveledCards;

namespace Assets.Scripts.Objects.SpecialAbility.Actions
{
    public class ActionNeutralize : AAction
    {
        /// <summary>
        /// The Contains check keeps each player in the list only once, however often Apply runs.
        /// </summary>
        private List<MatchPlayer> _affectedPlayers = new List<MatchPlayer>();

        public ActionNeutralize(SpecialAbility parentAbility, CardDefinition cardDef, int playerLevel) : base(parentAbility, cardDef, playerLevel)
        {
        }

        protected override void Apply(MatchPlayer target)
        {
            if (target == null)
                return;
            target.SpecialAbility.SetEnabled(false);
            if (!_affectedPlayers.Contains(target))
                _affectedPlayers.Add(target);
        }

        /// <summary>
        /// Ignores the targets argument and re-enables every recorded player, then empties the
        /// list.
        /// </summary>
        public override void Remove(MatchPlayer[] targets)
        {
            foreach (MatchPlayer player in _affectedPlayers)
            {
                player.SpecialAbility.SetEnabled(true);
            }

            _affectedPlayers.Clear();
        }
    }
}

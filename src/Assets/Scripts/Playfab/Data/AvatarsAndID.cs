/*
 * A serializable pair that links a card id to a player avatar definition.
 */
using System;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Playfab.Data
{
    [Serializable]
    public class AvatarsAndID
    {
        public CardID CardId;
        public PlayerAvatarDefinition AvatarDefinition;
    }
}

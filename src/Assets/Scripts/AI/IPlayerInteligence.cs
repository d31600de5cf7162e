/*
 * Bundles what a player's logic works with: its field side, its controls, and state providers for
 * itself and for its opponent.
 */
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.AI
{
    public interface IPlayerInteligence
    {
        FieldSide FieldSide { get; set; }
        IPlayerControls PlayerControls { get; }
        IPlayerStateProvider PlayerState { get; }
        IPlayerStateProvider OpponentState { get; }
    }
}

/*
 * Read-only player state: whether controls are enabled, whether it is in kick range, and its
 * position.
 */
using Assets.Scripts.Objects.LeveledCards;
using UnityEngine;

namespace Assets.Scripts.AI
{
    public interface IPlayerStateProvider
    {
        bool ControlsEnabled { get; }

        // Is ai in kick range
        bool InKickRange { get; }

        Vector3 Position { get; }
    }
}

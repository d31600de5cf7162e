/*
 * Exposes the ball's current position and velocity as read-only 3D vectors.
 */
using UnityEngine;

namespace Assets.Scripts.AI
{
    public interface IBallStateProvider
    {
        Vector3 Position { get; }
        Vector3 Velocity { get; }
    }
}

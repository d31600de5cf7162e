/*
 * Moves the ball's 2D rigidbody. It either kicks the ball at a set speed towards a point or stops
 * it dead. After each change it raises OnBallTrajectoryChange so listeners can react to the new
 * path.
 */
using Assets.Scripts.AI;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Objects
{
    [RequireComponent(typeof(Collider2D))]
    public class BallController : Phys2DObjectController, IBallStateProvider
    {
        public Signal OnBallTrajectoryChange = new Signal();

        public Vector3 Position
        {
            get { return Transform.position; }
        }

        public void KickTowardsObject(Vector3 target, float energy)
        {
            // The subtraction is converted to Vector2, which drops z. Because the direction is
            // normalized, the ball's speed equals energy whatever the distance; a target at the
            // ball's own position normalizes to zero and leaves it still.
            Vector2 direction = target - Transform.position;
            _rigidBody.velocity = direction.normalized * energy;
            OnBallTrajectoryChange.Dispatch();
        }

        public void RemoveVelocity()
        {
            _rigidBody.velocity = Vector2.zero;
            _rigidBody.angularVelocity = 0f;
            OnBallTrajectoryChange.Dispatch();
        }
    }
}

/*
 * Every frame, measures the ball relative to the player in 2D. From that it works out whether the
 * ball lies within KickRange, the angle to it in radians, and a kick vector whose force falls from
 * MaxForce at contact to MinForce at the edge of the range.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Player
{
    public class KickCalculator : MonoBehaviour
    {
        public Transform Player;
        public Transform Ball;
        public float KickRange = 1.5f;
        public float MinForce = 250f;
        public float MaxForce = 500f;

        public bool InRange { get; private set; }
        public float KickAngle { get; private set; }
        public Vector2 KickResult { get; private set; }

        void Update()
        {
            Vector2 delta = Ball.position - Player.position;
            float distance = delta.magnitude;
            InRange = distance <= KickRange;
            KickAngle = Mathf.Atan2(delta.y, delta.x);
            // Lerp clamps its factor to 0–1. With KickRange 1.5 and distance 0.75, the factor is
            // 0.5 and the force is 375; beyond the range the force stays at MinForce, but
            // KickResult is zero there.
            float force = Mathf.Lerp(MaxForce, MinForce, distance / KickRange);
            KickResult = InRange ? delta.normalized * force : Vector2.zero;
        }
    }
}

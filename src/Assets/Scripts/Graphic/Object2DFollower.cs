/*
 * Moves its own object toward a target each frame on the selected X and Y axes and leaves Z
 * untouched. A Smoothing of 1 snaps straight to the target, while smaller values close that
 * fraction of the remaining gap each frame.
 */
using UnityEngine;

namespace Assets.Scripts.Graphic
{
    /// <summary>
    /// Updates object's transform such as object is following target's position
    /// </summary>
    public class Object2DFollower : MonoBehaviour
    {
        public Transform Target;
        public bool Follow = true;

        public bool UpdateX = true;
        public bool UpdateY = true;

        [Range(0.0f, 1.0f)]
        public float Smoothing = 1.0f;

        Transform _transform;

        void Awake()
        {
            _transform = transform;
        }

        void Update()
        {
            if (Follow && Target != null)
            {
                // Update following transform position
                Vector3 followerTransformPosition = _transform.position;
                Vector3 currentTransformPosition = _transform.position;

                if (UpdateX)
                {
                    // Example: at x 0 with the target at 10 and Smoothing 0.2, x becomes 2, then
                    // 3.6, then 4.88, easing in without overshooting. The step is per frame, so
                    // the speed depends on frame rate, and at 0 the object does not move.
                    if (Smoothing < 1.0f)
                    {
                        followerTransformPosition.x = currentTransformPosition.x +
                            (Target.position.x - currentTransformPosition.x) * Smoothing;
                    }
                    else
                    {
                        followerTransformPosition.x = Target.position.x;
                    }
                }

                if (UpdateY)
                {
                    if (Smoothing < 1.0f)
                    {
                        followerTransformPosition.y = currentTransformPosition.y +
                            (Target.position.y - currentTransformPosition.y) * Smoothing;
                    }
                    else
                    {
                        followerTransformPosition.y = Target.position.y;
                    }
                }

                _transform.position = followerTransformPosition;
            }
        }
    }
}

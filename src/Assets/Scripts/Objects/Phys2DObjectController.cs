/*
 * Base component for objects driven by a Rigidbody2D. It gives cached access to the body and
 * transform and can put the object back at a stored start point. Awake fills both caches, and
 * Velocity reads the cached body directly, so subclasses that override Awake need to call the base
 * version.
 */
using UnityEngine;

namespace Assets.Scripts.Objects {
    [RequireComponent(typeof(Rigidbody2D))]
    public class Phys2DObjectController : MonoBehaviour {
        protected Rigidbody2D                   _rigidBody;
        protected Transform                     _transform;
                                                
        public Vector2                          ResetPosition           = new Vector2();

        private readonly Vector2                _resetVelocityHelper = new Vector2();

        /// <summary>
        /// Caches transform on first read, so it works even before Awake has run.
        /// </summary>
        public Transform Transform {
            get {
                if (_transform == null) {
                    _transform = transform;
                }

                return _transform;
            }
        }

        protected virtual void Awake () {
            _rigidBody = GetComponent<Rigidbody2D>();
            _transform = transform;
        }

        /// <summary>
        /// Velocity and spin are zeroed before the move, so the object restarts at rest; assigning
        /// the Vector2 to transform.position sets z to 0.
        /// </summary>
        public virtual void ResetObject() {
            if(_rigidBody != null) {
                _rigidBody.velocity = _resetVelocityHelper;
                _rigidBody.angularVelocity = 0;
            }

            transform.position = ResetPosition;
        }

        /// <summary>
        /// Same reset shifted by addedOffset: ResetPosition (1, 2) with offset (0, -0.5) places the
        /// object at (1, 1.5).
        /// </summary>
        public virtual void ResetObject(Vector2 addedOffset) {
            if (_rigidBody != null) {
                _rigidBody.velocity = _resetVelocityHelper;
                _rigidBody.angularVelocity = 0;
            }

            transform.position = new Vector2(ResetPosition.x + addedOffset.x, ResetPosition.y + addedOffset.y);
        }


        public Vector3 LocalPosition {
            get {
                return Transform.localPosition;
            }
            set {
                Transform.localPosition = value;
            }
        }

        /// <summary>
        /// Converts between Vector3 and the body's Vector2; any z in a value that is set is
        /// dropped.
        /// </summary>
        public Vector3 Velocity {
            get {
                return _rigidBody.velocity;
            }
            set {
                _rigidBody.velocity = value;
            }
        }
        
    }
}

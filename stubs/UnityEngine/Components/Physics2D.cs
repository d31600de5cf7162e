// Stand-in for the Unity engine (2D physics): bodies and colliders hold their state; nothing is simulated.

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    /// <summary>
    /// Unity also defines None, FreezePositionX, FreezePositionY, FreezeRotation and FreezeAll,
    /// which this stub lacks.
    /// </summary>
    public enum RigidbodyConstraints2D
    {
        FreezePosition = 3,
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] private float m_GravityScale = 1f;
        [SerializeField] private float m_AngularDrag = 0.05f;
        [SerializeField] private bool m_Simulated = true;
        [SerializeField] private RigidbodyConstraints2D m_Constraints;

        /// <summary>
        /// Without a simulation step, gravity and drag never change this value.
        /// </summary>
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public float angularDrag
        {
            get { return m_AngularDrag; }
            set { m_AngularDrag = value; }
        }

        public bool simulated
        {
            get { return m_Simulated; }
            set { m_Simulated = value; }
        }

        public RigidbodyConstraints2D constraints
        {
            get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        /// <summary>
        /// Writing this moves the transform at once. In Unity, the body moves and the transform
        /// catches up at the physics update.
        /// </summary>
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // With no simulation step, forces and torques never turn into motion.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
        }

        /// <summary>
        /// The move is immediate here. In Unity, MovePosition takes effect during the next physics
        /// update.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
    }

    // What OnCollisionEnter2D receives: collider is the other object's. Only the engine builds one (here the tests).
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, ContactPoint2D[] contacts, Vector2 relativeVelocity)
        {
            this.collider = collider;
            this.contacts = contacts;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider2D collider { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }
        public Vector2 relativeVelocity { get; private set; }

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        // No collisions are simulated, so there is nothing to ignore.
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
        }
    }
}

/*
 * Reports this spawned item's collisions to the ability controller that owns it, tagged with the
 * item's index. It tells 2D physics to ignore the colliders listed in Init.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public class Projectile : MonoBehaviour, SpawnedItemByAbility
    {
        private int index;
        private Collider2D colliderOfPrejectile;
        private AbilityControllerBase owner;
        private Collider2D[] toIgnor;

        /// <summary>
        /// The ignore list is applied only here, so it takes effect only if the object is enabled
        /// after Init has stored it. Null entries are logged and skipped, and the rest are still
        /// applied.
        /// </summary>
        private void OnEnable()
        {
            colliderOfPrejectile = GetComponent<Collider2D>();
            if (colliderOfPrejectile && toIgnor != null)
            {
                for (var i = 0; i < toIgnor.Length; i++)
                {
                    if (toIgnor[i] != null)
                    {
                        Physics2D.IgnoreCollision(colliderOfPrejectile, toIgnor[i]);
                    }
                    else
                    {
                        Debug.LogError("Null collider");
                    }
                }
            }
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            if (owner)
            {
                // The index tells the owner which of its spawned items collided.
                owner.ChildCollision(index, coll);
            }
        }

        public void Init(int index, Collider2D[] toIgnor, AbilityControllerBase owner, object contex = null)
        {
            this.colliderOfPrejectile = GetComponent<Collider2D>();
            this.toIgnor = toIgnor;
            this.index = index;
            this.owner = owner;
        }
    }
}

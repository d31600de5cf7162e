/*
 * Object spawned by an ability, set up with an index, colliders to ignore, the owning ability
 * controller and an optional context object.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public interface SpawnedItemByAbility
    {
        void Init(int index, Collider2D[] toIgnor, AbilityControllerBase owner, object contex = null);
    }
}

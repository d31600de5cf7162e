using UnityEngine;

namespace Assets.Scripts.Core.Graphic
{
    /// <summary>
    /// Turns its object in the plane so that it faces the target.
    /// </summary>
    public class LookAt2DController : MonoBehaviour
    {
        public Transform Target;

        private void LateUpdate()
        {
            Vector2 direction = Target.position - transform.position;
            transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        }
    }
}

/*
 * Copies of a vector with one coordinate replaced.
 */
using UnityEngine;

namespace Assets.Scripts.Core.ExtensionMethods
{
    /// <summary>
    /// Vectors are structs, so these return changed copies and leave the caller's vector as it was,
    /// e.g. position.WithY(0f).
    /// </summary>
    public static class VectorExtensions
    {
        public static Vector2 WithY(this Vector2 vector, float y)
        {
            return new Vector2(vector.x, y);
        }

        public static Vector3 WithX(this Vector3 vector, float x)
        {
            return new Vector3(x, vector.y, vector.z);
        }

        public static Vector3 WithY(this Vector3 vector, float y)
        {
            return new Vector3(vector.x, y, vector.z);
        }
    }
}

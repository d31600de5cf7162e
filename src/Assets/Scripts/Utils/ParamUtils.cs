/*
 * Picks the first element of type T from an object array, or null if the array is null or holds
 * none; for {1, "a", "b"} with string it returns "a".
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class ParamUtils
    {
        public static T GetType<T>(object[] list) where T : class
        {
            if (list == null)
            {
                return null;
            }

            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] is T)
                {
                    return (T)list[i];
                }
            }

            return null;
        }
    }
}

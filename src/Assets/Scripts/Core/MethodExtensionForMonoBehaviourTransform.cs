/*
 * Extension methods that return a component of the requested type from the same GameObject, adding
 * one only when GetComponent finds none. One overload also reports through newlyAdded whether it
 * had to add the component. Another looks the component up by an interface or base type IT and, if
 * none is found, adds the concrete type T, which the constraint requires to implement IT.
 */
using UnityEngine;

namespace Assets.Scripts.Core
{
    public static class MethodExtensionForMonoBehaviourTransform
    {
        public static T GetOrAddComponent<T>(this Component child, out bool newlyAdded) where T : Component
        {
            var result = child.GetComponent<T>();
            newlyAdded = false;
            if (result == null)
            {
                result = child.gameObject.AddComponent<T>();
                newlyAdded = true;
            }

            return result;
        }

        public static T GetOrAddComponent<T>(this Component child) where T : Component
        {
            var result = child.GetComponent<T>();
            if (result == null)
            {
                result = child.gameObject.AddComponent<T>();
            }

            return result;
        }

        public static IT GetOrAddComponent<IT, T>(this Component child) where IT : class where T : Component, IT
        {
            // The lookup by IT matches any component implementing IT, not only a T, so an existing
            // component of another implementing type is returned as it is.
            var result = child.GetComponent<IT>();
            if (result == null)
            {
                result = child.gameObject.AddComponent<T>();
            }

            return result;
        }
    }
}

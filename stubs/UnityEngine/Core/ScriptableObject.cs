// Stand-in for the Unity engine (ScriptableObject): a data asset; CreateInstance runs Awake and OnEnable as Unity does.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            ObjectCloner.FillSerializedDefaults(so);
            so.name = "";
            Host.SendToAsset(so, "Awake");
            Host.SendToAsset(so, "OnEnable");
            return so;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.Object): Unity's null semantics, Instantiate, Destroy and the object queries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
    }

    public class Object
    {
        private static int s_NextId;
        private readonly int m_InstanceID = ++s_NextId;
        internal bool m_Destroyed;
        private string m_Name;

        public virtual string name
        {
            get { return m_Name ?? ""; }
            set { m_Name = value; }
        }

        public HideFlags hideFlags { get; set; }

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xAlive = IsAlive(x), yAlive = IsAlive(y);
            if (!xAlive && !yAlive) return true;
            if (!xAlive || !yAlive) return false;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            var o = other as Object;
            if (other != null && o == null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // ---- destruction ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Host.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj)) return;
            // allowDestroyingAssets is ignored in this stub, so an asset is destroyed like any
            // other object; Unity refuses to destroy an asset and logs an error unless that
            // argument is true.
            Host.DestroyNow(obj);
        }

        internal virtual void OnDestroyObject()
        {
            m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // This stub moves the whole hierarchy that the target sits in, even when the target is
            // a child; Unity only keeps root GameObjects, or components on roots, and logs a
            // warning for a child. A target that is neither a GameObject nor a Component is left
            // as it is here.
            go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyScene);
        }

        // ---- queries ----

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            // Only GameObjects and their components are searched, so a ScriptableObject or other
            // object outside the scenes is never found; Unity's FindObjectsOfType also returns
            // loaded objects of the type that live outside scenes, such as ScriptableObject
            // instances.
            foreach (var go in Host.LiveGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (var c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            var arrayType = typeof(Object).IsAssignableFrom(type) ? type : typeof(Object);
            var result = (Object[])Array.CreateInstance(arrayType, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        // ---- instantiation ----

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, true, position, rotation);
        }

        private static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                ObjectCloner.CopyFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            GameObject clone;
            using (Host.Defer())
            {
                clone = ObjectCloner.CloneHierarchy(sourceGo, map);
                clone.name = sourceGo.name + "(Clone)";
                clone.MoveToScene(SceneManagement.SceneManager.GetActiveScene().Data);
                var t = clone.transform;
                Vector3 worldPos = position ?? sourceGo.transform.localPosition;
                Quaternion worldRot = rotation ?? sourceGo.transform.localRotation;
                if (parent != null)
                {
                    t.SetParent(parent, false);
                    if (position.HasValue || worldStays)
                    {
                        t.position = worldPos;
                        t.rotation = worldRot;
                    }
                }
                else
                {
                    t.localPosition = worldPos;
                    t.localRotation = worldRot;
                }
            }
            Host.Activate(clone);
            if (original is GameObject) return clone;
            return (Object)map[original];
        }
    }

    internal static class ObjectCloner
    {
        internal static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneGo(source, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            return root;
        }

        private static GameObject CloneGo(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.SetActiveSilently(source.activeSelf);
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            var st = source.transform;
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            if (st is RectTransform sourceRect)
            {
                var rect = (RectTransform)go.transform;
                rect.sizeDelta = sourceRect.sizeDelta;
                rect.pivot = sourceRect.pivot;
                rect.anchorMin = sourceRect.anchorMin;
                rect.anchorMax = sourceRect.anchorMax;
            }
            pairs.Add(new KeyValuePair<Component, Component>(st, go.transform));
            foreach (var c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = go.AddComponent(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st)
            {
                var childGo = CloneGo(child.gameObject, map, pairs);
                childGo.transform.SetParent(go.transform, false);
            }
            return go;
        }

        // Unity's serializer leaves no serialized string, list, array or [Serializable] class field null on a new
        // component or asset: it fills them with empty values (nested classes down to a few levels).
        internal static void FillSerializedDefaults(object target, int depth = 0)
        {
            if (depth > 6) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsValueType) continue;
                var t = f.FieldType;
                object value;
                if (t == typeof(string)) value = "";
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType) value = Activator.CreateInstance(t);
                else
                {
                    value = JsonUtility.NewInstance(t);
                    FillSerializedDefaults(value, depth + 1);
                }
                f.SetValue(target, value);
            }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.Name.Contains("k__BackingField")) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!IsSerializableType(f.FieldType)) continue;
                    yield return f;
                }
            }
        }

        // Unity's rule for the type of a serialized field: primitives, enums, strings, engine objects, the engine's
        // structs and [Serializable] types of the game, and arrays and lists of these, one level deep.
        internal static bool IsSerializableType(Type t)
        {
            Type element = JsonUtility.ListElement(t);
            if (element != null)
            {
                if (JsonUtility.ListElement(element) != null) return false;
                t = element;
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsInterface || t.IsAbstract || t.IsPointer || typeof(Delegate).IsAssignableFrom(t) || Nullable.GetUnderlyingType(t) != null) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            if (t.Namespace == "System" || (t.Namespace ?? "").StartsWith("System.")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map));
        }

        private static object CopyValue(object value, Type type, Dictionary<object, object> map)
        {
            if (value == null) return null;
            var obj = value as Object;
            if (obj != null)
            {
                object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (type.IsArray)
            {
                var src = (Array)value;
                var elem = type.GetElementType();
                var arr = Array.CreateInstance(elem, src.Length);
                for (int i = 0; i < src.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), elem, map), i);
                return arr;
            }
            if (value is IList && type.IsGenericType)
            {
                var elem = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, elem, map));
                return list;
            }
            var actual = value.GetType();
            if (actual.IsValueType && actual.Namespace == "UnityEngine") return value;
            var copy = JsonUtility.NewInstance(actual);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}

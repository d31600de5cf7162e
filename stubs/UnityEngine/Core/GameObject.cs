// Stand-in for the Unity engine (GameObject): components, activation and the scene hierarchy; messages go through Host.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// A GameObject keeps its components in a list whose first entry is the Transform, and it keeps
    /// a scene only while it is a root. Its active-in-hierarchy value walks up its parents.
    /// Activation changes, added components and messages go to Host.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal SceneData m_Scene;
        internal bool m_IsAsset;
        private bool m_ActiveSelf = true;
        private Transform m_Transform;

        /// <summary>
        /// A plain field that accepts any string. In Unity, tag is a property that throws for a tag
        /// that is not defined.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// A plain field that accepts any value. Unity limits layer to 0 through 31 and logs an
        /// error for a value outside that range.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Any(t => t == typeof(RectTransform));
            m_Transform = rect ? new RectTransform() : new Transform();
            Attach(m_Transform);
            if (Host.AssetDepth > 0) m_IsAsset = true;
            else MoveToScene(SceneManager.TargetScene);
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        private void Attach(Component c)
        {
            c.m_GameObject = this;
            c.name = name;
            m_Components.Add(c);
            Host.Register(c);
        }

        public override string name
        {
            get { return base.name; }
            set
            {
                base.name = value;
                foreach (var c in m_Components) c.SetNameSilently(value);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Scene scene
        {
            get { var root = transform.root.gameObject; return root.m_Scene != null ? new Scene(root.m_Scene) : default(Scene); }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_IsAsset) return false;
                var p = m_Transform.parent;
                return p == null ? !m_Destroyed : p.gameObject.activeInHierarchy;
            }
        }

        internal bool IsLive
        {
            get { return !m_Destroyed && !transform.root.gameObject.m_IsAsset; }
        }

        internal void SetActiveSilently(bool value)
        {
            m_ActiveSelf = value;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Host.Activate(this);
            else if (was && !now) Host.Deactivate(this);
        }

        internal void MoveToScene(SceneData scene)
        {
            if (transform.parent != null) return;
            if (m_Scene != null) m_Scene.roots.Remove(this);
            m_Scene = scene;
            m_IsAsset = false;
            if (scene != null && !scene.roots.Contains(this)) scene.roots.Add(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    var rect = new RectTransform();
                    m_Transform.MoveStateTo(rect);
                    m_Components[m_Components.IndexOf(m_Transform)] = rect;
                    rect.m_GameObject = this;
                    m_Transform = rect;
                }
                return m_Transform;
            }
            if (componentType.IsAbstract) throw new ArgumentException("Cannot add an abstract component: " + componentType);
            var c = (Component)Activator.CreateInstance(componentType, true);
            ObjectCloner.FillSerializedDefaults(c);
            Attach(c);
            Host.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform)
                foreach (var go in child.gameObject.Subtree(includeInactive))
                    yield return go;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            foreach (var go in Subtree(includeInactive))
            {
                var c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Subtree(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        /// <summary>
        /// Walks this object and every parent whether active or not. Unity's GetComponentInParent
        /// without includeInactive skips inactive GameObjects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// A message with no receiving method is silently skipped in this stub. Unity's default
        /// RequireReceiver option logs an error instead.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in m_Components.ToArray())
                Host.Send(c, methodName, value == null ? new object[0] : new[] { value });
        }

        // ---- scene queries ----

        public static GameObject Find(string name)
        {
            foreach (var go in Host.LiveGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/") ? go.PathEndsWith(name) : go.name == name) return go;
            }
            return null;
        }

        private bool PathEndsWith(string path)
        {
            var parts = path.TrimStart('/').Split('/');
            var t = transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != parts[i]) return false;
            return !path.StartsWith("/") || t == null;
        }
    }
}

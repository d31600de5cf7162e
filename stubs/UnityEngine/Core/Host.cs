// Stand-in for the Unity engine's player loop: the host (example/ or a test) drives frames with Host.Frame;
// script messages, coroutines, Invoke and deferred destruction run here in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Host runs the frame loop in place of the engine. Each Frame advances Time, then sends
    /// pending Start calls, Update, due Invoke calls, coroutines, LateUpdate, end-of-frame
    /// coroutines and due destructions, all through methods found by reflection. Unlike Unity's
    /// player loop, there is no FixedUpdate, physics, OnGUI or rendering step.
    /// </summary>
    public static class Host
    {
        internal sealed class PendingInvoke
        {
            internal string Method;
            internal float Time;
            internal float Repeat;
        }

        private sealed class Deferral : IDisposable
        {
            public void Dispose()
            {
                s_DeferDepth--;
            }
        }

        internal static int AssetDepth;
        private static int s_DeferDepth;
        private static readonly List<Component> s_Components = new List<Component>();
        private static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();

        internal static event Action OnFrame;

        // Errors and exceptions logged through Debug since the last Reset.
        public static readonly List<string> Errors = new List<string>();

        // ---- what the host calls ----

        public static void Frame(float deltaTime = 1f / 60f)
        {
            // Time advances by whatever step the caller passes (1/60 s by default), not by
            // measured wall-clock time.
            Time.Advance(deltaTime);
            var onFrame = OnFrame;
            if (onFrame != null) onFrame();
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            RunStarts();
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        // Registers what a scene holds: build creates its root objects (new GameObject lands in that scene);
        // SceneManager.LoadScene(Async) runs it. A name with nothing registered loads as an empty scene.
        public static void RegisterScene(string sceneName, Action build)
        {
            s_Scenes[sceneName] = build;
        }

        // Loads a scene at once as the first scene of the game (the host's start scene), active.
        public static Scene LoadScene(string sceneName, Action build)
        {
            if (build != null) RegisterScene(sceneName, build);
            return SceneManager.LoadScene(sceneName, LoadSceneMode.Additive, true);
        }

        // A prefab asset: a GameObject outside every scene that receives no messages; Instantiate makes live copies.
        public static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            AssetDepth++;
            try
            {
                var go = new GameObject(name);
                if (build != null) build(go);
                return go;
            }
            finally
            {
                AssetDepth--;
            }
        }

        // A fresh engine for the next test, as a new start of the program: every object and scene is dropped
        // without messages (no OnDisable/OnDestroy, as when the process ends) and time restarts.
        public static void Reset()
        {
            foreach (var go in SceneManager.AllScenes().SelectMany(s => s.roots).ToList())
                foreach (var g in go.Subtree(true).ToList())
                {
                    foreach (var c in g.m_Components) Kill(c);
                    g.OnDestroyObject();
                }
            SceneManager.ResetScenes();
            s_Components.Clear();
            s_PendingStart.Clear();
            s_Coroutines.Clear();
            s_Destroy.Clear();
            s_Scenes.Clear();
            OnFrame = null;
            Time.ResetTime();
            Errors.Clear();
        }

        internal static Action SceneBuilder(string sceneName)
        {
            Action build;
            return s_Scenes.TryGetValue(sceneName, out build) ? build : null;
        }

        // ---- object life cycle ----

        internal static IDisposable Defer()
        {
            s_DeferDepth++;
            return new Deferral();
        }

        internal static void Register(Component c)
        {
            s_Components.Add(c);
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            return SceneManager.AllScenes().SelectMany(s => s.roots.ToList()).SelectMany(r => r.Subtree(true)).ToList();
        }

        private static bool Messaging(GameObject go)
        {
            return s_DeferDepth == 0 && go != null && go.IsLive && go.activeInHierarchy;
        }

        internal static void ComponentAdded(Component c)
        {
            if (Messaging(c.gameObject)) Wake(c);
        }

        private static void Wake(Component c)
        {
            if (c.m_Destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Send(c, "Awake");
            }
            var b = c as Behaviour;
            if (b != null && b.enabled && !b.m_EnabledSent && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_EnabledSent = true;
                Send(b, "OnEnable");
                if (!b.m_Started && !s_PendingStart.Contains(b)) s_PendingStart.Add(b);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!Messaging(go)) return;
            foreach (var g in go.Subtree(false).ToList())
                foreach (var c in g.m_Components.ToList())
                    Wake(c);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var g in go.Subtree(true).ToList())
            {
                foreach (var c in g.m_Components.ToList())
                {
                    if (c.m_EnabledSent)
                    {
                        c.m_EnabledSent = false;
                        Send(c, "OnDisable");
                    }
                    var mb = c as MonoBehaviour;
                    if (mb != null) mb.StopAllCoroutines();
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled)
            {
                if (b.m_Awoken && Messaging(b.gameObject)) Wake(b);
            }
            else if (b.m_EnabledSent)
            {
                b.m_EnabledSent = false;
                Send(b, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            var go = obj as GameObject;
            if (go != null)
            {
                var all = go.Subtree(true).ToList();
                Deactivate(go);
                foreach (var g in all)
                    foreach (var c in g.m_Components.ToList())
                        if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
                if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
                else if (go.m_Scene != null) go.m_Scene.roots.Remove(go);
                foreach (var g in all)
                {
                    foreach (var c in g.m_Components) Kill(c);
                    g.OnDestroyObject();
                }
                return;
            }
            var comp = obj as Component;
            if (comp != null)
            {
                // This stub throws for a Transform, whereas Unity only logs an error and leaves
                // the component in place.
                if (comp is Transform) throw new InvalidOperationException("Can't destroy Transform component.");
                if (comp.m_EnabledSent)
                {
                    comp.m_EnabledSent = false;
                    Send(comp, "OnDisable");
                }
                if (comp.m_Awoken) Send(comp, "OnDestroy");
                comp.gameObject.m_Components.Remove(comp);
                Kill(comp);
                return;
            }
            obj.OnDestroyObject();
        }

        private static void Kill(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
            s_PendingStart.Remove(c as Behaviour);
            c.OnDestroyObject();
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount = -1)
        {
            var key = type.FullName + "." + name + "/" + argCount;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (argCount < 0 || x.GetParameters().Length == argCount));
            }
            s_Methods[key] = m;
            return m;
        }

        internal static void SendToAsset(ScriptableObject so, string message)
        {
            Send(so, message);
        }

        internal static void Send(object c, string message, params object[] args)
        {
            var m = FindMethod(c.GetType(), message, args.Length);
            if (m == null && args.Length > 0) m = FindMethod(c.GetType(), message, 0);
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 0 ? new object[0] : args);
                var routine = result as IEnumerator;
                var mb = c as MonoBehaviour;
                if (routine != null && mb != null && message == "Start") StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void RunStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                var list = s_PendingStart.ToList();
                s_PendingStart.Clear();
                foreach (var b in list)
                {
                    if (b.m_Started || !b.isActiveAndEnabled) continue;
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
        }

        private static void Broadcast(string message)
        {
            s_Components.RemoveAll(c => c.m_Destroyed);
            foreach (var c in s_Components.ToList())
            {
                var b = c as Behaviour;
                if (b == null || !b.m_Started || !b.isActiveAndEnabled) continue;
                if (FindMethod(c.GetType(), message, 0) != null) Send(c, message);
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine(owner, routine, methodName);
            owner.m_Coroutines.Add(co);
            co.Step();
            if (!co.Done) s_Coroutines.Add(co);
            return co;
        }

        internal static bool InEndOfFrame;

        private static void RunCoroutines(bool endOfFrame)
        {
            InEndOfFrame = endOfFrame;
            bool progressed = true;
            for (int pass = 0; progressed && pass < 1000; pass++)
            {
                progressed = false;
                s_Coroutines.RemoveAll(c => c.Done);
                foreach (var co in s_Coroutines.ToList())
                {
                    if (co.Done || !co.Ready(Time.frameCount, endOfFrame)) continue;
                    progressed = true;
                    co.Step();
                }
            }
            InEndOfFrame = false;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            mb.m_Invokes.Add(new PendingInvoke { Method = method, Time = Time.time + time, Repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (var mb in s_Components.OfType<MonoBehaviour>().Where(m => m.m_Invokes.Count > 0).ToList())
            {
                foreach (var inv in mb.m_Invokes.ToList())
                {
                    if (inv.Time > Time.time || mb.m_Destroyed) continue;
                    if (inv.Repeat > 0f) inv.Time += inv.Repeat;
                    else mb.m_Invokes.Remove(inv);
                    if (mb.gameObject.activeInHierarchy || inv.Repeat <= 0f) Send(mb, inv.Method);
                }
            }
        }

        private static void RunDestroys()
        {
            foreach (var d in s_Destroy.ToList())
            {
                if (d.Value > Time.time) continue;
                s_Destroy.Remove(d);
                DestroyNow(d.Key);
            }
        }
    }
}

/*
 * Generic MonoBehaviour base that gives a subclass T one shared instance, found or created lazily
 * and kept across scene loads. Static fields belong to each closed type, so every T has its own
 * instance, lock and quit flag. Instance first searches the scene for a T and builds a named
 * GameObject only when none exists. Awake stores the result and then calls the overridable
 * Initialize hook. Destroying the stored instance raises a flag, and from then on Instance returns
 * null.
 */
using System;
using UnityEngine;



namespace DorlaVia.Utils
{
    
    /// <summary>
    ///   <para>Helper, used for accessing Singleton by instance.</para>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;
        private static readonly object _lock = new object();
        private static bool _applicationIsQuitting = false;

        public static T Instance
        {
            get
            {
                // After the stored instance is destroyed, every later call logs a warning and
                // returns null instead of creating a new one.
                if (_applicationIsQuitting)
                {
                    Debug.LogWarningFormat("[Singleton] Instance '{0}' already destroyed on application quit." + " Won't create again - returning null.", typeof(T).Name);
                    return (T)null;
                }
                lock (_lock)
                {
                    // Unity's object comparison also treats a destroyed component as null, which
                    // sends the getter into a fresh scene search.
                    if ((UnityEngine.Object)_instance == (UnityEngine.Object)null)
                    {
                        _instance = (T)UnityEngine.Object.FindObjectOfType(typeof(T));
                        // With two or more T present, the getter logs an error and returns the
                        // first one found, without renaming it or marking it DontDestroyOnLoad.
                        if (UnityEngine.Object.FindObjectsOfType(typeof(T)).Length > 1)
                        {
                            Debug.LogError("[Singleton] Something went really wrong " + " - there should never be more than 1 singleton!" + " Reopenning the scene might fix it.");
                            return _instance;
                        }
                        if ((UnityEngine.Object)_instance == (UnityEngine.Object)null)
                        {
                            // Reached only when the scene holds no T at all.
                            GameObject singleton = new GameObject();
                            _instance = singleton.AddComponent<T>();
                            singleton.name = "(singleton) " + typeof(T).Name;

                            UnityEngine.Object.DontDestroyOnLoad(_instance.gameObject);
                            
                        }
                        else
                        {
                            // The prefix check stops repeated lookups from adding "(singleton)" to
                            // the name more than once.
                            if (!_instance.gameObject.name.Contains("(singleton)"))
                                _instance.gameObject.name = "(singleton) " + _instance.gameObject.name;
                            UnityEngine.Object.DontDestroyOnLoad(_instance.gameObject);
                            
                        }

                    }


                    return _instance;
                }
            }
        }

        protected virtual void Awake() {
            // This assigns whatever Instance resolves to, which may be a different object if one
            // was already stored; Initialize still runs on this component.
            _instance = Instance;
            Initialize();
        }

        protected virtual void Initialize() {
            
        }

        public void OnDestroy()
        {
            // Only the stored instance raises the flag, so destroying a duplicate leaves Instance
            // working.
            if (_instance == this)
            {
                _applicationIsQuitting = true;
            }
        }
    }
}

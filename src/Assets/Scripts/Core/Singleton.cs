using UnityEngine;

namespace Assets.Scripts.Core
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;
        private static readonly object _lock = new object();
        private static bool _applicationIsQuitting = false;

        public static T Instance
        {
            get
            {
                if (_applicationIsQuitting)
                {
                    Debug.LogWarningFormat("[Singleton] Instance '{0}' already destroyed on application quit. Won't create again - returning null.",
                                           typeof(T).Name);
                    return null;
                }

                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = (T)FindObjectOfType(typeof(T));

                        if (FindObjectsOfType(typeof(T)).Length > 1)
                        {
                            Debug.LogError("[Singleton] Something went really wrong - there should never be more than 1 singleton! Reopenning the scene might fix it.", null);
                            return _instance;
                        }

                        if (_instance == null)
                        {
                            GameObject singleton = new GameObject();
                            singleton.name = "(singleton) " + typeof(T).Name;
                            _instance = singleton.AddComponent<T>();

                            DontDestroyOnLoad(_instance.gameObject);
                        }
                        else
                        {
                            if (!_instance.gameObject.name.Contains("(singleton)"))
                            {
                                _instance.gameObject.name = "(singleton) " + _instance.gameObject.name;
                            }

                            DontDestroyOnLoad(_instance.gameObject);
                        }
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// Mainly used for setting up fields and local variables -- NOT FOR ACCESSING OTHER OBJECTS OR COMPONENTS! The object is still being initialized
        /// </summary>
        protected virtual void Awake()
        {
            _instance = Instance;
            Initialize();
        }

        protected virtual void Initialize()
        {
            //Exists for easier creation of singletons
        }

        /// <summary>
        /// When Unity quits, it destroys objects in a random order.
        /// In principle, a Singleton is only destroyed when application quits.
        /// If any script calls Instance after it have been destroyed, 
        ///   it will create a buggy ghost object that will stay on the Editor scene
        ///   even after stopping playing the Application. Really bad!
        /// So, this was made to be sure we're not creating that buggy ghost object.
        /// </summary>
        public void OnDestroy()
        {
            if (_instance == this)
            {
                _applicationIsQuitting = true;
            }
        }
    }
}

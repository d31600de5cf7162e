/*
 * Keeps a list of chest definitions and exposes one scene-persistent instance of itself through
 * SoccerInstance. The getter reuses a component already in the scene or creates a new GameObject
 * carrying one, and marks it to survive scene loads. Awake routes through that getter. OnDestroy
 * of the registered instance sets a static flag, after which the getter returns null.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Objects.Chests;
using UnityEngine;

namespace Assets.Scripts.Data
{
    public class SoccerCurrency : Currency
    {
        public Chest[] Chests;
        private static readonly object _lock = new object();
        private static SoccerCurrency _instance;
        private static bool _applicationIsQuitting;

        public SoccerCurrency()
        {
        }

        /// <summary>
        /// Linear scan in array order that returns the first chest whose ChestID matches, or null
        /// when none does. Chests must be assigned before calling.
        /// </summary>
        public Chest GetChest(ChestID chestID)
        {
            for (int i = 0; i < Chests.Length; i++)
            {
                Chest chest = Chests[i];
                if (chest.ChestID == chestID)
                {
                    return chest;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan, but both IDs must match, so two chests sharing a ChestID are told apart by
        /// SecondaryID.
        /// </summary>
        public Chest GetChest(ChestID chestID, ChestSecondaryID secondaryID)
        {
            for (int i = 0; i < Chests.Length; i++)
            {
                Chest chest = Chests[i];
                if (chest.ChestID == chestID && chest.SecondaryID == secondaryID)
                {
                    return chest;
                }
            }
            return null;
        }

        protected override string GetDataStorageSaveName
        {
            get { return "crc"; }
        }

        public static SoccerCurrency SoccerInstance
        {
            get
            {
                // Once the registered instance has been destroyed, no new object is created and
                // callers get null.
                if (_applicationIsQuitting)
                {
                    Debug.LogWarningFormat(
                        "[Singleton] Instance '{0}' already destroyed on application quit. Won't create again - returning null.",
                        typeof(SoccerCurrency).Name);
                    return null;
                }

                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = (SoccerCurrency)FindObjectOfType(typeof(SoccerCurrency));

                        // With more than one instance in the scene, the error is logged and the
                        // first one found is returned without the rename or DontDestroyOnLoad
                        // below.
                        if (FindObjectsOfType(typeof(SoccerCurrency)).Length > 1)
                        {
                            Debug.LogError(
                                "[Singleton] Something went really wrong - there should never be more than 1 singleton! Reopenning the scene might fix it.");
                            return _instance;
                        }

                        if (_instance == null)
                        {
                            var singleton = new GameObject();
                            singleton.name = "(singleton) " + typeof(SoccerCurrency).Name;
                            _instance = singleton.AddComponent<SoccerCurrency>();

                            DontDestroyOnLoad(_instance.gameObject);
                        }
                        else
                        {
                            // The Contains check keeps the prefix from being added twice.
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

        protected override void Awake()
        {
            // During Awake this object is active, so FindObjectOfType can return it and the getter
            // then adopts it rather than creating another.
            _instance = SoccerInstance;
            base.Awake();
        }

        public void OnDestroy()
        {
            if (_instance == this)
            {
                _applicationIsQuitting = true;
            }
        }
    }
}

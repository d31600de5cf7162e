/*
 * Keeps one lazily created instance that caches Resources.Load results by path, so each asset is
 * loaded once and later requests reuse it; LoadAndInit returns a clone of the cached asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public class LoadResourcesCache
    {
        private Dictionary<string, Object> m_Cachced;

        private static LoadResourcesCache m_Instace;

        public static LoadResourcesCache Instance
        {
            get
            {
                if (m_Instace == null)
                    m_Instace = new LoadResourcesCache();

                return m_Instace;
            }
        }

        public LoadResourcesCache()
        {
            m_Cachced = new Dictionary<string, Object>();
        }

        /// <summary>
        /// Hits are cast to T, so later calls for a path must ask for a type the first loaded
        /// object can be cast to; a load that finds nothing caches null and is never retried.
        /// </summary>
        public T Load<T>(string prefabId) where T : Object
        {
            if (m_Cachced.ContainsKey(prefabId))
            {
                return (T) m_Cachced[prefabId];
            }
            else
            {
                return (T) (m_Cachced[prefabId] = (Object) Resources.Load<T>(prefabId));
            }
        }

        public T LoadAndInit<T>(string prefabId) where T : Object
        {
            T obj = Load<T>(prefabId);
            return Object.Instantiate(obj);
        }
    }
}

/*
 * A singleton holds a list of links between level object IDs and prefab paths. For each requested
 * ID it loads the prefab from Resources, using PathToPrefabsPrefix plus the link's path, and
 * instantiates it. The search is linear and the first matching link wins, so a duplicate ID never
 * reaches its later entries. An Undefined or unlisted ID logs an error and yields null.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;
using Assets.Scripts.Objects.LevelObjects;

namespace Assets.ExternalAssets.DorlaVia.LevelProps
{

    public class LevelPropsPresets : Singleton<LevelPropsPresets>
    {
        // Level Object Links
        [Header("Level Objects Linking")]
        [HideInInspector]
        public string PathToPrefabsPrefix = "LevelObjects/";

        [HideInInspector]
        public List<LevelObjectPrefabLink> LevelObjectPrefabLinks = new List<LevelObjectPrefabLink>();

        /// <summary>
        /// The level object prefab
        /// </summary>
        public GameObject InstantiateLevelObject(LevelObjectID levelObjectID)
        {
            if (levelObjectID != LevelObjectID.None)
            {
                for (int i = 0; i < this.LevelObjectPrefabLinks.Count; i++)
                {
                    var levelObjectLink = this.LevelObjectPrefabLinks[i];
                    if (levelObjectLink.Type == levelObjectID)
                    {
                        // Resources.Load returns null when no asset lives at the combined path,
                        // for example "LevelObjects/" plus the link path. That case falls through
                        // to the error log below.
                        var prefab = Resources.Load(this.PathToPrefabsPrefix + levelObjectLink.PathToPrefab);
                        if (prefab == null) break;
                        var levelObject = (GameObject)Instantiate(prefab);
                        return levelObject;
                    }
                }
            }

            // Reached for Undefined and for any ID that has no link.
            Debug.LogErrorFormat("LevelObject with ID \"{0}\" was not found or instantiated!", levelObjectID);
            return null;
        }

        /// <summary>
        /// The spawned objects still appear in the scene, but no references to them are kept.
        /// </summary>
        public void InstantiateLevelObjects(List<LevelObjectID> levelObjects)
        {
            if (levelObjects != null)
            {
                for (int i = 0; i < levelObjects.Count; i++)
                {
                    InstantiateLevelObject(levelObjects[i]);
                }
            }
        }

        /// <summary>
        /// The caller's list must already exist. New objects are appended to it, failed IDs add
        /// nothing, and its earlier contents are kept.
        /// </summary>
        public void InstantiateLevelObjects(List<LevelObjectID> levelObjects, ref List<GameObject> instantiatedObjects)
        {
            if (levelObjects != null)
            {
                for (int i = 0; i < levelObjects.Count; i++)
                {
                    var go = InstantiateLevelObject(levelObjects[i]);
                    if (go != null) instantiatedObjects.Add(go);
                }
            }
        }
    }

    /// <summary>
    /// A {Type<->Prefab} pair.
    /// </summary>
    [System.Serializable]
    public class LevelObjectPrefabLink
    {
        /// <summary>
        /// Compared with the requested ID; PathToPrefab is relative to PathToPrefabsPrefix.
        /// </summary>
        public LevelObjectID Type;
        public string PathToPrefab;
    }
}

/*
 * Whenever its object is enabled, deactivates one configured set of objects and activates another;
 * a null array is skipped.
 */
using UnityEngine;

namespace DorlaVia.WebGL
{
    public class MiniPlayDisablerWhenExternal : MonoBehaviour
    {
        public GameObject[] DisabledObjectsOnExternal;
        public GameObject[] EnabledObjectsOnExternal;

        /// <summary>
        /// Runs on every enable, not only the first, and disabling happens before enabling, so an
        /// object listed in both arrays ends up active.
        /// </summary>
        private void OnEnable()
        {
            if (DisabledObjectsOnExternal != null)
            {
                for (int i = 0; i < DisabledObjectsOnExternal.Length; i++)
                {
                    DisabledObjectsOnExternal[i].SetActive(false);
                }
            }
            if (EnabledObjectsOnExternal != null)
            {
                for (int i = 0; i < EnabledObjectsOnExternal.Length; i++)
                {
                    EnabledObjectsOnExternal[i].SetActive(true);
                }
            }
        }
    }
}

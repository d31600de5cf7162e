/*
 * Gives a UI object two public hooks: one tells the linked chest star timer to commit its value,
 * and does nothing when no timer is assigned; the other hides this object.
 */
using Assets.Scripts.Timers;
using UnityEngine;

namespace Assets.Scripts.Graphic
{
    public class StarChestCommiter : MonoBehaviour
    {
        public ChestStarTimer StarChestScript;

        // Use this for initialization
        public void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void OnValueCommit()
        {
            if (StarChestScript != null)
            {
                StarChestScript.CommitValue();
            }
        }

        public void DeactivateSelf()
        {
            gameObject.SetActive(false);
        }
    }
}

/*
 * Base ScriptableObject for requirements. It holds the unlocked flag that subclasses set and that
 * callers read through Unlocked.
 */
using System;
using UnityEngine;

namespace DorlaVia.Unlockables.Requirements
{
    
    [Serializable]
    public abstract class ARequirement : ScriptableObject
    {
        /// <summary>
        /// Unity serializes this with the object, while the inspector keeps it hidden.
        /// </summary>
        [SerializeField, HideInInspector] protected bool _unlocked;

        protected ARequirement() {
            _unlocked = false;
        }

        public bool Unlocked => _unlocked;
        public abstract bool CheckUnlocked(bool deepCheck = false);
        public abstract float GetUnlockedRatio();
    }
}

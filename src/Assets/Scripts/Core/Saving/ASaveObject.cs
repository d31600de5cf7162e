/*
 * Base for saved data objects: Save writes nothing itself, only runs whatever OnSaveEvent holds,
 * and always returns true.
 */
using System;

namespace Assets.Scripts.Core.Saving
{
    [Serializable]
    public abstract class ASaveObject : ISaveObject
    {
        public Action OnSaveEvent { get; set; }

        public abstract void WriteDefaults();

        public bool Save()
        {
            if (OnSaveEvent != null)
            {
                OnSaveEvent();
            }
            return true;
        }

        protected internal virtual void OnInitialized()
        {
        }
    }
}

/*
 * Keeps one save object of type T and persists it as JSON text through the base class's SaveData,
 * restoring it with JsonUtility.FromJsonOverwrite when data is parsed. The constructor either
 * loads stored data or writes defaults. It then subscribes Save to the object's save event, so the
 * object can trigger its own saving, and calls the object's OnInitialized hook.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Saving
{
    /// <summary>
    /// Basic Unity's JsonUtility data storage
    /// </summary>
    [Serializable]
    public class JSDataStorage<T> : ADataStorage where T : ASaveObject, new()
    {
        [SerializeField] protected T _saveObject;

        public JSDataStorage(string uniqueSaveID, string kluc, bool suppressLoading = false) : base(uniqueSaveID, kluc)
        {
            if (!suppressLoading)
            {
                Load();
            }
            else
            {
                WriteDefaults();
            }

            _saveObject.OnSaveEvent += SaveOnEvent;
            _saveObject.OnInitialized();
        }

        public T Data { get { return _saveObject; } }

        protected override bool ParseData(string data)
        {
            if (_saveObject == null)
            {
                WriteDefaults();
            }

            // FromJsonOverwrite fills the existing object in place, so fields missing from the
            // JSON keep their current values, which are the defaults when the object was just
            // created.
            JsonUtility.FromJsonOverwrite(data, _saveObject);
            return true;
        }

        public override void WriteDefaults()
        {
            if (_saveObject == null)
            {
                _saveObject = new T();
            }

            if (_saveObject != null)
            {
                _saveObject.WriteDefaults();
            }
        }

        private void SaveOnEvent()
        {
            Save();
        }

        public override bool Save()
        {
            var serializedJson = JsonUtility.ToJson(_saveObject);
            SaveData(serializedJson);
            return true;
        }

        ~JSDataStorage()
        {
            _saveObject.OnSaveEvent -= SaveOnEvent;
            _saveObject = null;
        }
    }
}

/*
 * Test component that creates a JSON storage under a fixed key, exposes its data object in a
 * public field, and can save or delete it. DataLoaded is the condition passed to ConditionalHide
 * on that field.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core.Saving;
using UnityEngine;

namespace Assets.Scripts.Core.Saving.test
{
    public class SaveTestComponent : MonoBehaviour, IInspectable
    {
        [HideInInspector] public bool DataLoaded;
        [ConditionalHide(nameof(DataLoaded))]
        public SaveTestObject data;

        protected JSDataStorage<SaveTestObject> TestObj;

        public void LoadTestObject()
        {
            TestObj = new JSDataStorage<SaveTestObject>("testData2", null);
            // The field refers to the same object the storage serializes, so changes made to it
            // are exactly what Save writes.
            data = TestObj.Data;
            DataLoaded = true;
        }

        public void SaveTestObject()
        {
            if (TestObj != null)
            {
                TestObj.Save();
            }
        }

        public void DeleteTestObject()
        {
            if (TestObj != null)
            {
                TestObj.DeleteData();
            }
            // Clearing the references after deleting means Save does nothing until LoadTestObject
            // runs again.
            TestObj = null;
            data = null;
            DataLoaded = false;
        }
    }

    [System.Serializable]
    public class SaveTestObject : ASaveObject
    {
        public int level;
        public string objName;
        public float strength;
        public double str2;

        /// <summary>
        /// The storage calls this when it writes defaults, for example when loading is suppressed.
        /// </summary>
        public override void WriteDefaults()
        {
            level = 0;
            objName = "Player";
            strength = 1.02f;
            str2 = 2f;
        }
    }
}

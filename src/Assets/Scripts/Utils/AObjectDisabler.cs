using UnityEngine;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Base of the visibility gates: its objects are shown or hidden as the subclass's condition decides, checked
    /// when the gate is enabled and whenever one of the subclass's listeners calls Reevaluate.
    /// </summary>
    public abstract class AObjectDisabler : MonoBehaviour
    {
        public GameObject[] Objects;

        protected virtual void OnEnable()
        {
            RegisterListeners();
            Reevaluate();
        }

        protected virtual void OnDisable()
        {
            UnregisterListeners();
        }

        protected abstract void RegisterListeners();

        protected abstract void UnregisterListeners();

        public abstract bool Reevaluate();

        protected void SetObjects(bool enabled)
        {
            foreach (GameObject obj in Objects)
            {
                if (obj != null)
                {
                    obj.SetActive(enabled);
                }
            }
        }
    }
}

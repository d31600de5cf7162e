// Stand-in for the Unity engine (UnityEngine): canvas components as plain state holders, nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing here, while Unity rebuilds the pending canvas layouts and graphics before
        /// returning.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float _alpha = 1f;
        [SerializeField]
        private bool _blocksRaycasts = true;
        [SerializeField]
        private bool _interactable = true;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }

        public bool blocksRaycasts
        {
            get { return _blocksRaycasts; }
            set { _blocksRaycasts = value; }
        }

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }
    }
}

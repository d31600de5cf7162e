using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Graphic
{
    /// <summary>
    /// A button that switches its state on each click.
    /// </summary>
    public class ToggleButton : MonoBehaviour
    {
        public Button Button;

        public bool Toggled { get; private set; }

        private void Awake()
        {
            Button.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            Toggled = !Toggled;
        }
    }
}

using Assets.ExternalAssets.DorlaVia.View;
using UnityEngine;

namespace Assets.Scripts.Graphic.Buttons
{
    // A tab button: passes its click on through OnClickEvent and shows its highlight while State is on.
    public class CustomButtonEnabler : SingleButtonViewBehaviour
    {
        public GameObject Highlight;

        private bool _state;

        public bool State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                if (Highlight != null)
                {
                    Highlight.SetActive(value);
                }
            }
        }
    }
}

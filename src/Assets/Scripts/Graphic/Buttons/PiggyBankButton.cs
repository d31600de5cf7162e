using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Buttons
{
    // The piggy bank's icon that PiggyBankManager puts in the top window's foreground: a click opens the piggy bank
    // over the window it sits in.
    public class PiggyBankButton : MonoBehaviour
    {
        public WindowDetail ParentWindow;

        private Button _button;

        void Awake()
        {
            _button = GetComponent<Button>();
        }

        void OnEnable()
        {
            if (_button != null)
            {
                _button.onClick.AddListener(OnClick);
            }
        }

        void OnDisable()
        {
            if (_button != null)
            {
                _button.onClick.RemoveListener(OnClick);
            }
        }

        private void OnClick()
        {
            Game.WindowMgr.OpenWindow(WindowID.PiggyBankWindow, ParentWindow, null);
        }
    }
}

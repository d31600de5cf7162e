/*
 * Button behaviour that opens the TabToOpen tab of the shop. Inside a shop window it switches that
 * window's tab; otherwise it logs a shop-show analytics event and opens the shop.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.View.Window {
	public class OpenShopWindowButton : MonoBehaviour {
		public bool InShop;
		public NewShopWindowController.Tab TabToOpen;

		Button _button;
		NewShopWindowController _shopWindow;

		void Awake() {
			_button = GetComponent<Button>();

			if (InShop) {
				_shopWindow = GetComponentInParent<NewShopWindowController>();
			}
		}

		void OnEnable() {
			_button.onClick.AddListener(OpenShopWindow);
		}

		void OnDisable() {
			_button.onClick.RemoveListener(OpenShopWindow);
		}

		void OpenShopWindow() {
			// If InShop is set but Awake found no parent shop window, this falls through to
			// logging the event and opening the shop.
			if (InShop && _shopWindow != null) {
				_shopWindow.SelectTab(TabToOpen, true);
			} else {
				FirebaseManager.LogShopScreenShow(TabToOpen.ToString(), Game.ScreenMgr.CurrentScreenID);
				Game.WindowExt.ShowShop(TabToOpen);
			}
		}
	}
}

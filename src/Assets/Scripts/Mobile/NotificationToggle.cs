/*
 * Button that flips an on/off setting and shows it on a ToggleImage. Subclasses supply the setting
 * through GetToggleState and SetToggleState; on enable the image is refreshed, and each click
 * writes the flipped value and then refreshes.
 */
using UnityEngine;
using Assets.Scripts.Core.Graphic;
using Assets.Scripts.Core;
using Assets.Scripts.Utils;
using Assets.SimpleAndroidNotifications;

namespace Assets.Scripts.Mobile
{
	[RequireComponent(typeof(UnityEngine.UI.Button))]
	public class NotificationToggle : MonoBehaviour
	{
		public ToggleImage ToglImage;
		private UnityEngine.UI.Button _button;

		private void Awake()
		{
			_button = GetComponent<UnityEngine.UI.Button>();
		}
		
		private void OnEnable()
		{
			_button.onClick.AddListener(OnClick);

			UpdateState();
		}

		private void OnDisable()
		{
			_button.onClick.RemoveListener(OnClick);
		}

		public void UpdateState()
		{
			// With no image assigned the refresh is skipped, but clicks still flip the setting.
			if (ToglImage != null)
				ToglImage.SetState(GetToggleState());
		}


		protected virtual bool GetToggleState()
		{
			// Default used when a subclass does not override; with both defaults a click passes
			// false to SetToggleState, which ignores it, so the image keeps showing true.
			return true;
		}


		protected virtual void SetToggleState(bool state)
		{
		}

		private void OnClick()
		{
            SetToggleState(!GetToggleState());
			// Reads the state back rather than reusing the flipped value, so the image shows what
			// the override actually stored.
			UpdateState();
		}
	}
}

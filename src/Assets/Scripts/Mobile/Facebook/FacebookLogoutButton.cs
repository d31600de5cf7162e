/*
 * Keeps a logout button in step with the Facebook login state and asks the Facebook manager to log
 * out when it is clicked. Awake subscribes to the manager's state-change signal and syncs the
 * button at once, and OnDestroy undoes both subscriptions. The button stays subscribed while
 * disabled, because unsubscribing happens only on destroy.
 */
using System;
using Assets.Scripts.Mobile.Facebook;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mobile.Facebook
{
	[RequireComponent(typeof(Button))]
	public class FacebookLogoutButton : MonoBehaviour
	{
		private Button _button;

		private void Awake()
		{
			_button = GetComponent<Button>();
			_button.onClick.AddListener(OnClick);
			FacebookManager.OnStateChangeSignal.AddListener(OnStateChange);

			// Syncs the button now, since the signal fires only on later state changes.
			ForceUpdate();
		}

		protected virtual void OnDestroy()
		{ 
			_button.onClick.RemoveListener(OnClick);
			FacebookManager.OnStateChangeSignal.RemoveListener(OnStateChange);
			// Cleared after both listeners are removed, so no callback is left to reach the nulled
			// field.
			_button = null;
		}

		public void ForceUpdate()
		{
			OnStateChange();
		}

		private void OnClick()
		{
			// With no manager instance the click does nothing.
			if (FacebookManager.Instance != null)
			{
				FacebookManager.Instance.LogOut();
			}
		}

		private void OnStateChange()
		{
			// Only LoggedIn makes the button clickable; any state not listed here throws.
			switch (FacebookManager.GetState())
			{
				case FacebookState.Uninitialized:
					_button.interactable = false;
					break;
				case FacebookState.Initializing:
					_button.interactable = false;
					break;
				case FacebookState.Initialized:
					_button.interactable = false;
					break;
				case FacebookState.LoggingIn:
					_button.interactable = false;
					break;
				case FacebookState.LoggedIn:
					_button.interactable = true;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}

/*
 * Opens the leagues window when its button is clicked, playing the click sound first; the click
 * listener is added on enable and removed on disable.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Buttons
{
	public class LeaguesWindowButton : MonoBehaviour
	{
		public Button Button;

		private bool _buttonClicked;

		public void OnEnable()
		{
			if (Button != null)
			{
				Button.onClick.AddListener(OnClicked);
			}
		}

		public void OnDisable()
		{
			if (Button != null)
			{
				Button.onClick.RemoveListener(OnClicked);
			}
		}

		private void OnClicked()
		{
			// The flag stays set until the window's close callback clears it, so repeated clicks
			// open only one window.
			if (!_buttonClicked)
			{
				SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
				WindowManager.Instance.OpenWindow(WindowID.LeaguesWindow, WindowManager.GetParentWindowDetail(this.gameObject), null, OnWindowClosedCallback);
				_buttonClicked = true;
			}
		}

		public void OnWindowClosedCallback(WindowDetail detail, object ctx)
		{
			_buttonClicked = false;
		}
	}
}

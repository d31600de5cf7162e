/*
 * Button that, while enabled, asks the ad manager to show an interstitial ad if one is ready. The
 * click listener is added in OnEnable and removed in OnDisable.
 */
using Assets.Scripts.Core;
using DorlaVia.Adverts;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Assets.Scripts.Mobile
{
	[RequireComponent(typeof(Button))]
	public class InterstitialTester : MonoBehaviour
	{
		private Button _button;

		private void Awake()
		{
			_button = GetComponent<Button>();
		}

		private void OnEnable()
		{
			_button.onClick.AddListener(OnClick);
		}

		private void OnDisable()
		{
			_button.onClick.RemoveListener(OnClick);
		}

		private void OnClick()
		{
			// The string is passed as the caller tag for this request.
			AAdsManager.Instance.ShowInterstitialIfReady("InterstitialTester");
		}
	}
}

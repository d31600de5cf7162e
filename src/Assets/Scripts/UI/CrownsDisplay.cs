/*
 * Shows PlayfabManager's crown count in a text field, writing the current value on enable and
 * following SignalOnCrownsChanged while enabled. On disable it removes the listener, but only if
 * the manager instance still exists.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Playfab;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
	public class CrownsDisplay : MonoBehaviour
	{
		public Text AmountText;

		private void OnEnable()
		{
			UpdateAmountText(Singleton<PlayfabManager>.Instance.Crowns);

			Singleton<PlayfabManager>.Instance.SignalOnCrownsChanged.AddListener(UpdateAmountText);
		}

		private void OnDisable()
		{
			if (Singleton<PlayfabManager>.Instance != null)
			{
				Singleton<PlayfabManager>.Instance.SignalOnCrownsChanged.RemoveListener(UpdateAmountText);
			}
		}

		private void UpdateAmountText(int amount)
		{
			AmountText.text = amount.ToString();
		}

	}
}

/*
 * Writes a whole number into its text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI {
	public class ValueDisplay : MonoBehaviour {

		public Text AmountText;

		public void UpdateValue(int value) {
			AmountText.text = value.ToString();
		}
	}
}

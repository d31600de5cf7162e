/*
 * Writes a value and a maximum as one text joined by Delimiter. Each property setter rewrites the
 * text immediately.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI {
	/// <summary>
	/// Displays a fraction composed of a value and a maximum.
	/// </summary>
	public class ValueFractionDisplay : MonoBehaviour {

		[SerializeField]
		private Text _displayText;

		private int _value;
		private int _maximum;

		public string Delimiter = " / ";

		public int Value {
			get {
				return _value;
			}
			set {
				_value = value;
				UpdateDisplayText();
			}
		}

		public int Maximum {
			get {
				return _maximum;
			}
			set {
				_maximum = value;
				UpdateDisplayText();
			}
		}

		/// <summary>
		/// Useful for setting displayed values without triggering UpdateDisplayText() twice.
		/// </summary>
		public void SetValueAndMaximum(int value, int maximum) {
			// An excess value is clamped to the maximum, so (7, 5) shows "5 / 5".
			if (value > maximum) {
				Debug.LogError("Displayed value is higher than displayed maximum. Clamping.");
				value = maximum;
			}
			_value = value;
			_maximum = maximum;
			UpdateDisplayText();
		}

		private void UpdateDisplayText() {
			// Setting the properties one after another can briefly leave the value above the
			// maximum. This only logs; the text is still written.
			if (_value > _maximum) {
				Debug.LogError("Displayed value is higher than displayed maximum. You can use SetValueAndMaximum() " +
				               "to set them at the same time.");
			}
			// Index 2 puts the delimiter between the value and the maximum. A maximum of
			// int.MaxValue prints "-", so value 3 shows "3 / -".
			_displayText.text = string.Format("{0}{2}{1}", _value, _maximum != int.MaxValue ? _maximum.ToString() : "-", Delimiter);
		}
	}
}

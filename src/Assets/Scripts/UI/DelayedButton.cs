/*
 * Keeps a button non-interactable for Delay seconds of real time each time the object is enabled,
 * and can write the remaining whole seconds into a text field. The button is either this object's
 * own Button or ExtButton. Disabling stops the countdown and restores the text's Localize state,
 * so the delay starts over on the next enable.
 */
using System.Collections;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
	public class DelayedButton : MonoBehaviour
	{
		public float Delay = 3f;

		public bool ShowCountdown;

		[ConditionalHide("ShowCountdown")]
		public bool DisableLocalize;

		[ConditionalHide("ShowCountdown")]
		public Text CountdownText;

		[Header("ExternalComponents")]
		public bool UseExtButton;

		[ConditionalHide("UseExtButton")]
		public Button ExtButton;

		private Button _button;
		private bool _localizePrevState;

		private void OnEnable()
		{
			if (UseExtButton)
			{
				_button = ExtButton;
			}
			else
			{
				_button = GetComponent<Button>();
			}


			// Turns off the Localize component on the countdown text while the numbers are
			// written, and remembers its earlier state for ReenableLocalize.
			if (ShowCountdown && DisableLocalize)
			{
				Localize locComp = CountdownText.GetComponent<Localize>();
				if (locComp != null)
				{
					_localizePrevState = locComp.enabled;
					locComp.enabled = false;
				}
			}

			_button.interactable = false;
			StartCoroutine(CountdownCoroutine(Delay));
		}


		private void OnDisable()
		{
			StopAllCoroutines();
			_button = null;
			ReenableLocalize();
		}

		private IEnumerator CountdownCoroutine(float duration)
		{
			// Waits out the fractional part first so the rest counts in whole seconds: 3.5 waits
			// 0.5 s, then shows 3, 2, 1 and 0 one real-time second apart.
			float modulo = duration % 1;
			if (modulo > 0)
			{
				duration -= modulo;
				yield return new WaitForSecondsRealtime(modulo);
			}

			int intDuration = Mathf.RoundToInt(duration);
			if (ShowCountdown)
			{
				CountdownText.text = intDuration.ToString();
			}

			while (intDuration > 0)
			{
				yield return new WaitForSecondsRealtime(1f);
				intDuration--;

				if (ShowCountdown)
				{
					CountdownText.text = intDuration.ToString();
				}
			}

			_button.interactable = true;
			ReenableLocalize();
		}


		private void ReenableLocalize()
		{
			if (ShowCountdown && DisableLocalize)
			{
				Localize locComp = CountdownText.GetComponent<Localize>();
				if (locComp != null)
				{
					locComp.enabled = _localizePrevState;
				}
			}
		}
	}
}

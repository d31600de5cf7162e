/*
 * Plays the shared button-click sound whenever the Button on the same object is clicked, and
 * listens only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Utils
{
	[RequireComponent(typeof(Button))]
	public class PlayClickSFXOnClick : MonoBehaviour
	{
		Button _button;
		void Awake()
		{
			_button = GetComponent<Button>();
		}
		void OnEnable()
		{
			if (_button)
			{
				_button.onClick.AddListener(Play);
			}
		}
		/// <summary>
		/// Removing the listener here pairs with OnEnable, so each re-enable adds Play only once.
		/// </summary>
		void OnDisable()
		{
			if (_button)
			{
				_button.onClick.RemoveListener(Play);
			}
		}
		public void Play()
		{
			SoundManager.PlaySFX(Data.SoundModel.Instance.ButtonClick);
		}
	}
}

/*
 * Hides the target object every time this component is enabled, then shows it again once Delay
 * seconds have passed.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Scripts.UI {

	public class DelayedObject : MonoBehaviour {

		public GameObject GameObject;
		public float Delay = 3f;

		void OnEnable() {
			GameObject.SetActive(false);
			StartCoroutine(CountdownCoroutine(Delay));
		}

		IEnumerator CountdownCoroutine(float duration) {
			// Real time ignores Time.timeScale, so the reveal still happens while the game is
			// paused.
			yield return new WaitForSecondsRealtime(duration);
			GameObject.SetActive(true);
		}
	}
}

using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Core.Utils {
	public class SelfDeactivation : MonoBehaviour {
		public int TimeToDeactivate = 3;

		Coroutine _deactivation;

		void OnDisable() {
			if (_deactivation != null) StopCoroutine(_deactivation);
		}

		/// <returns>Number of seconds after which the object will deactivate itself</returns>
		public int StartDefaultTimer() {
			if (_deactivation != null) StopCoroutine(_deactivation);
			_deactivation = StartCoroutine(SelfDeactivate());

			return TimeToDeactivate;
		}

		/// <param name="seconds"> Number of seconds after which the object will deactivate itself </param>
		public void StartTimer(int seconds) {
			if (_deactivation != null) StopCoroutine(_deactivation);

			int defaultTimeToDeactivate = TimeToDeactivate;
			TimeToDeactivate = seconds;
			_deactivation = StartCoroutine(SelfDeactivate());
			TimeToDeactivate = defaultTimeToDeactivate;
		}

		IEnumerator SelfDeactivate() {
			yield return new WaitForSeconds(TimeToDeactivate);
			gameObject.SetActive(false);
		}
	}
}

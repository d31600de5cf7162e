/*
 * Switches between the red-winner, blue-winner and goal banners so that at most one is visible,
 * and tolerates unassigned ones. Showing the goal banner starts a 2.5-second timer that hides it
 * again. DeactivateAll hides everything and stops that pending timer, so it cannot act later.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Scripts.UI {

	public class TableActivator : MonoBehaviour {

		public GameObject RedTable;
		public GameObject BlueTable;
		public GameObject GoalTable;
		Coroutine _activeCoroutine = null;


		public void ActivateWinnerRedTable() {
			if (RedTable)
				RedTable.SetActive(true);
			if (BlueTable)
				BlueTable.SetActive(false);
			if (GoalTable)
				GoalTable.SetActive(false);
		}

		public void ActivateWinnerBlueTable() {
			if (RedTable)
				RedTable.SetActive(false);
			if (BlueTable)
				BlueTable.SetActive(true);
			if (GoalTable)
				GoalTable.SetActive(false);
		}

		public void ActivateGoalTable() {
			if (RedTable)
				RedTable.SetActive(false);
			if (BlueTable)
				BlueTable.SetActive(false);
			if (GoalTable)
				GoalTable.SetActive(true);
			if (_activeCoroutine != null)
				StopCoroutine(_activeCoroutine);
			_activeCoroutine = StartCoroutine(WaitAndDeactivate(GoalTable, 2.5f));
		}

		public void DeactivateAll() {
			if (RedTable)
				RedTable.SetActive(false);
			if (BlueTable)
				BlueTable.SetActive(false);
			if (GoalTable)
				GoalTable.SetActive(false);
			if (_activeCoroutine != null) {
				StopCoroutine(_activeCoroutine);
				_activeCoroutine = null;
			}
		}

		/// <summary>
		/// WaitForSeconds uses scaled time, so a paused Time.timeScale also holds back the hide.
		/// </summary>
		IEnumerator WaitAndDeactivate(GameObject objToDeactivate, float time) {
			yield return new WaitForSeconds(time);
			if (GoalTable)
				objToDeactivate.SetActive(false);
			_activeCoroutine = null;
		}
	}
}

/*
 * Shows crown totals and point changes from the last match results stored on PlayfabManager. If no
 * results exist yet on enable, the texts stay hidden and UpdateValues is registered on the results
 * signal. It fills the texts in once data arrives and then drops the listener. Disabling clears
 * the stored results, so the next showing waits for fresh ones.
 */
using UnityEngine.UI;
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Playfab;

namespace Assets.Scripts.Graphic.UI {

	public class MatchResultsDisplay : MonoBehaviour {

		public Text CrownsDiff;
		public Text CrownsLeft;
		public Text CrownsRight;

		public Text CrownsDiffLeft;
		public Text CrownsDiffRight;

		public Color Green;
		public Color Red;

		private bool _bWaitingForMatchResults = false;

		private void OnEnable() {
			// Runs before the null check so the texts are hidden at once when results are still
			// missing.
			UpdateValues();
			if (Singleton<PlayfabManager>.Instance.LastMatchResults == null) {
				_bWaitingForMatchResults = true;
				Singleton<PlayfabManager>.Instance.SignalOnMatchResultsReceived.AddListener(UpdateValues);
			}
		}

		private void OnDisable() {
			Unsubscribe();
			// Clearing the results here makes every later enable wait for a new match result
			// instead of showing the old one.
			Singleton<PlayfabManager>.Instance.LastMatchResults = null;
		}

		private void Unsubscribe() {
			if (_bWaitingForMatchResults) {
				_bWaitingForMatchResults = false;
				Singleton<PlayfabManager>.Instance.SignalOnMatchResultsReceived.RemoveListener(UpdateValues);
			}
		}

		public void UpdateValues() {
			var lastResults = Singleton<PlayfabManager>.Instance.LastMatchResults;

			foreach (var item in new Text[] { CrownsDiff, CrownsLeft, CrownsRight, CrownsDiffLeft, CrownsDiffRight }) {
				if (item != null) {
					item.gameObject.SetActive(lastResults != null);
				}
			}
			
			if (lastResults == null) {
				return;
			}
			// Results are present, so further signals are not needed. The flag guard makes this a
			// no-op when no listener was added.
			Unsubscribe();
			if (CrownsDiff != null) {
				CrownsDiff.text = "+" + lastResults.PtsDiff;
			}
			CrownsLeft.text = lastResults.OrigOwnPts.ToString();
			CrownsRight.text = lastResults.OrigOppPts.ToString();
			// The winner's points get a "+" prefix and green, and the loser's value is shown as
			// given in red. For example, with WinnerP 30 the winning side reads "+30". The left
			// side is always this player.
			if (lastResults.Won) {
				CrownsDiffLeft.text = "+" + lastResults.WinnerP;
				// Records how many crowns this player received, with WinnerP on a win and LoserP
				// on a loss.
				Singleton<PlayfabManager>.Instance.LastTimeAddedCrowns = lastResults.WinnerP;
				CrownsDiffLeft.color = Green;
				CrownsDiffRight.text = lastResults.LoserP.ToString();
				CrownsDiffRight.color = Red;
			} else {
				Singleton<PlayfabManager>.Instance.LastTimeAddedCrowns = lastResults.LoserP;
				CrownsDiffLeft.text = lastResults.LoserP.ToString();
				CrownsDiffLeft.color = Red;
				CrownsDiffRight.text = "+" + lastResults.WinnerP;
				CrownsDiffRight.color = Green;
			}

		}

	}
}

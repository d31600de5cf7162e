/*
 * Notifies subscribers through OnTriggered whenever another collider stays inside this object's 2D
 * trigger.
 */
using UnityEngine;

namespace Assets.Scripts.SoccerMatchManager {
	[RequireComponent(typeof(Collider2D))]
	public class ScoreTrigger : MonoBehaviour {
		public delegate void TriggerAction();
		public event TriggerAction OnTriggered;

		/// <summary>
		/// Runs every physics step while overlapping, so listeners may be called repeatedly.
		/// </summary>
		private void OnTriggerStay2D(Collider2D other) {
			if (OnTriggered != null) OnTriggered();
		}
	} // class ScoreTrigger
} // namespace Assets.Scripts.SoccerMatchManager

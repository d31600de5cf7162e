using UnityEngine;

namespace Assets.Scripts.Core.Utils {
	/// <summary>
	/// Use for top most parent game objects.
	/// </summary>
	public class DontDestroyOnLoad : MonoBehaviour {
		private void Awake() {
			DontDestroyOnLoad(this);
		}
	}
}

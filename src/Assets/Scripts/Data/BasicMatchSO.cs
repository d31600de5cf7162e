/*
 * Serializable match record between two team IDs. Both scores start at -1 and Ended starts false
 * until callers set them.
 */
using System;

namespace Assets.Scripts.Data {
	[Serializable]
	public class BasicMatchSO {
		public bool Ended;
		public int Score1;
		public int Score2;

		public string Team1ID;
		public string Team2ID;

		public BasicMatchSO() {
			Ended = false;
			Score1 = -1;
			Score2 = -1;
		}

		public BasicMatchSO(string team1ID, string team2ID) : this() {
			Team1ID = team1ID;
			Team2ID = team2ID;
		}
	}
}

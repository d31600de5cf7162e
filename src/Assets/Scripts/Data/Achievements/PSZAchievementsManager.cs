/*
 * Achievements manager whose achievement list is the GameAchievements array set in the Inspector,
 * returned as is.
 */
using Assets.Scripts.Core.Unlockables.Achievements;
using UnityEngine;

namespace Assets.Scripts.Data.Achievements {
	public class PSZAchievementsManager : AAchievementsManager {
		[SerializeField] public Achievement[] GameAchievements;

		protected override Achievement[] InitAchievements() {
			return GameAchievements;
		}
	}
}

/*
 * Integer requirement asset whose source value is the global count of scored goals from StatsData.
 * It can be created from the Requirements asset menu.
 */
using Assets.Scripts.Core.Unlockables;
using Assets.Scripts.Core.Unlockables.Requirements;
using UnityEngine;

namespace Assets.Scripts.Data.Achievements {
	[CreateAssetMenu(fileName = "GoalsScoredReq", menuName = "DorlaVia/Requirements/Goals Scored")]
	public class GoalsScoredReq : AIntRequirement {
		/// <summary>
		/// It is read on every access, so it always reflects the current stats value.
		/// </summary>
		public override int SourceValue ///Simple wrapping property, could be assigned directly to SourceVal
		{
			get { return GlobalData.StatsData.ScoredGoals; }
		}

		public GoalsScoredReq(NumberActivationRule activationRule, int activationVal = 0, int startVal = 0) : base(activationRule, activationVal, startVal) {}
	}
}

/*
 * Integer requirement asset whose source value is the global stats count of upgraded cards. The
 * activation rule and values pass unchanged to the AIntRequirement base.
 */
using Assets.Scripts.Core.Unlockables;
using Assets.Scripts.Core.Unlockables.Requirements;
using UnityEngine;

namespace Assets.Scripts.Data.Achievements {
	[CreateAssetMenu(fileName = "CardUpgradedReq", menuName = "DorlaVia/Requirements/Card Upgraded")]
	public class CardUpgradedReq : AIntRequirement {
		public override int SourceValue {
			get { return GlobalData.StatsData.CardUpgraded; }
		}

		public CardUpgradedReq(NumberActivationRule activationRule, int activationVal = 0, int startVal = 0) : base(activationRule, activationVal, startVal) {}
	}
}

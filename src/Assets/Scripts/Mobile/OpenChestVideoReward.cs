/*
 * Video reward button that hands out a chest-specific reward. It stays unavailable until the
 * player has played at least NumOfMatchesRequired matches, and when the video reward arrives it
 * picks one of four MultiReward fields from ChestID before running the base reward handling.
 */
using Assets.Scripts.Objects.Chests;
using Assets.Scripts.Utils.Analytics;
using UnityEngine;

namespace Assets.Scripts.Mobile
{
	public class OpenChestVideoReward : VideoRewardButton
	{
		public ChestID ChestID;
		public int NumOfMatchesRequired;
		public Data.ConditionalReward.MultiReward WoodenMultirewardID;
		public Data.ConditionalReward.MultiReward SilverMultirewardID;
		public Data.ConditionalReward.MultiReward GoldMultirewardID;
		public Data.ConditionalReward.MultiReward DiamondMultirewardID;

		public override bool CanBeActivated()
		{
			// For example, with NumOfMatchesRequired of 3 and 2 matches played, this returns false
			// without asking the base class.
			if (Data.GlobalData.StatsData.MatchesPlayed < NumOfMatchesRequired)
				return false;

			return base.CanBeActivated();
		}

		public override void ActivateIfReady(bool reset)
		{
			// Same match gate as CanBeActivated, so the base activation never runs early.
			if (Data.GlobalData.StatsData.MatchesPlayed < NumOfMatchesRequired)
				return;

			base.ActivateIfReady(reset);
		}

		protected override void OnRewarded()
		{
			FirebaseManager.ActionContext gameEvent;

			// Chest types other than the four listed throw, and no reward is granted.
			switch (ChestID)
			{
				case ChestID.Wooden:
					MultiReward = WoodenMultirewardID;
					gameEvent = FirebaseManager.ActionContext.ChestWoodenGift;
					break;
				case ChestID.Silver:
					MultiReward = SilverMultirewardID;
					gameEvent = FirebaseManager.ActionContext.ChestSilverGift;
					break;
				case ChestID.Gold:
					MultiReward = GoldMultirewardID;
					gameEvent = FirebaseManager.ActionContext.ChestGoldGift;
					break;
				case ChestID.Diamond:
					MultiReward = DiamondMultirewardID;
					gameEvent = FirebaseManager.ActionContext.ChestDiamondGift;
					break;
				default:
					throw new System.ArgumentOutOfRangeException();
			}

			// Comes after the switch, so any use of MultiReward in the base handler sees the value
			// chosen for this chest.
			base.OnRewarded();
		}
	}
}

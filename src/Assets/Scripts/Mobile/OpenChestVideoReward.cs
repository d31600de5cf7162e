using Assets.Scripts.Core.Dough;
using Assets.Scripts.Objects.Chests;
using Assets.Scripts.Objects.LeveledCards;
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
			if (Data.GlobalData.StatsData.MatchesPlayed < NumOfMatchesRequired)
				return false;

			return base.CanBeActivated();
		}

		public override void ActivateIfReady(bool reset)
		{
			if (Data.GlobalData.StatsData.MatchesPlayed < NumOfMatchesRequired)
				return;

			base.ActivateIfReady(reset);
		}

		protected override void OnRewarded()
		{
			FirebaseManager.ActionContext gameEvent;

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

			if (MultiReward != null)
			{
				var currency = new System.Collections.Generic.List<CurrencyAmount>();
				var cards = new System.Collections.Generic.List<CardAmount>();

				MultiReward.ConditionalReward.GenerateRewards(ref currency, ref cards, true);
                if (currency.Count > 0)
                {
                    foreach (var amount in currency)
                        Currency.Instance.AddCurrency(amount);
                    Currency.Instance.Save();

                    if (CurrencyDisplay != null)
                        CurrencyDisplay.SetCurrency(currency[0]);
				}
                if (cards.Count > 0)
                    CardUtils.UnlockAndAddCards(cards);
			}
		}
	}
}

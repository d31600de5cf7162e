/*
 * Shows what a briefcase can contain as rows for coins and for common, rare and epic cards, hiding
 * any kind the reward cannot give. It also shows a lock with an arena number on rare or epic cards
 * that the player's unlocked arenas do not yet reach. InitializeFromConditionalReward counts the
 * min and max of each kind, fills each row through SetItem, and then refreshes the locks.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.Scripts.Core;
using Assets.Scripts.Data.ConditionalReward;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
	public class BriefcaseContentsDisplay : MonoBehaviour
	{
		[SerializeField]
		private GameObject Coins;
		[SerializeField]
		private GameObject Common;
		[SerializeField]
		private GameObject Rare;
		[SerializeField]
		private GameObject Epic;

		[SerializeField]
		private Text CoinsAmount;
		[SerializeField]
		private Text CommonAmount;
		[SerializeField]
		private Text RareAmount;
		[SerializeField]
		private Text EpicAmount;

		[SerializeField]
		private GameObject LeagueLockRareObj;
		[SerializeField]
		private Text LeagueLockRareTxt;
		[SerializeField]
		private GameObject LeagueLockEpicObj;
		[SerializeField]
		private Text LeagueLockEpicTxt;

		public void InitializeFromConditionalReward(ConditionalRewardLevel3 reward)
		{
			ConditionalRewardExtensions.Amounts amounts = reward.CountRewards();
			SetCoins(amounts.Coins.Min, amounts.Coins.Max);
			SetCommon(amounts.CommonCards.Min, amounts.CommonCards.Max);
			SetRare(amounts.RareCards.Min, amounts.RareCards.Max);
			SetEpic(amounts.EpicCards.Min, amounts.EpicCards.Max);

			UpdateLeagueLocks();
		}

		public void SetCoins(long min, long max = 0)
		{
			SetItem(Coins, CoinsAmount, min, max);
		}

		public void SetCommon(int amount, int max = 0)
		{
			SetItem(Common, CommonAmount, amount, max);
		}

		public void SetRare(int amount, int max = 0)
		{
			SetItem(Rare, RareAmount, amount, max);
		}
		
		public void SetEpic(int amount, int max = 0)
		{
			SetItem(Epic, EpicAmount, amount, max);
		}

		/// <summary>
		/// Hides the row when both bounds are zero or less. Otherwise it shows the amount, or a
		/// range when the max is larger: 5 and 10 give "5-10", and 5 and 0 give "5".
		/// </summary>
		private void SetItem(GameObject display, Text text, long amount, long maxAmount = 0)
		{
			if (amount <= 0 && maxAmount <= 0)
			{
				display.SetActive(false);
			}
			else
			{
				display.SetActive(true);
				text.text = amount + (maxAmount > amount ? "-" + maxAmount : string.Empty);
			}
		}

		private void UpdateLeagueLocks()
		{
			// Both locks start hidden, which clears any lock left from an earlier refresh. They
			// stay hidden when there are no card definitions.
			LeagueLockEpicObj.SetActive(false);
			LeagueLockRareObj.SetActive(false);

			var cardsDef = Singleton<LeveledCardPresets>.Instance.CardDefinitions;
			if (cardsDef == null || cardsDef.Length < 1)
			{
				return;
			}

			//get arena thresholds for cards
			int rareArnThreshold = int.MaxValue;
			// Each threshold ends as the lowest AvailableFromArena among cards of that rarity,
			// starting from int.MaxValue.
			int epicArnThreshold = int.MaxValue;
			foreach (var card in cardsDef)
			{
				if (card.RarityTag == PlayerRarityTag.Rare)
				{
					rareArnThreshold = Mathf.Min(card.AvailableFromArena, rareArnThreshold);
				}
				else if (card.RarityTag == PlayerRarityTag.Epic)
				{
					epicArnThreshold = Mathf.Min(card.AvailableFromArena, epicArnThreshold);
				}
			}

			//get how many arenas are unlocked 
			var man = MultiplayerLeaguesManager.Instance;
			// Unlocked arenas equal the last unlocked season's index plus one. Index 1 gives 2
			// arenas, so a rare threshold of 3 shows the rare lock with "3".
			int arenasUnlocked = (man.GetSeasonIndex(man.GetLastUnlockedSeasonID()) + 1);

			if (rareArnThreshold > arenasUnlocked)
			{
				LeagueLockRareObj.SetActive(true);
				LeagueLockRareTxt.text = rareArnThreshold.ToString();
			}

			if (epicArnThreshold > arenasUnlocked)
			{
				LeagueLockEpicObj.SetActive(true);
				LeagueLockEpicTxt.text = epicArnThreshold.ToString();
			}

		}


	}
}

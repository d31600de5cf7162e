/*
 * Serializable upgrade configuration made of one general block plus one stats block per rarity.
 * SetConstant pushes all of it into the static CardUpgradeConstants and its leveledPresets. Along
 * the way it converts float arrays into quality modifiers and int arrays into level increments. It
 * should run once all five parts have been deserialized. Calling it again overwrites the earlier
 * values and refills both lookup dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Objects.LeveledCards;

namespace Assets.Scripts.Playfab
{
	using Objects.LeveledCards.Presets;

	[System.Serializable]
	public class CardStatsGeneral
	{
		public int PMS;
		public int OMS;
		public int DVf1S;
		public int CBfL2;
		public int CBfL5;
		public int BL5CI;
		public int AL5CI;
		public int UtLN;

		public float[] AM;
		public float[] DM;
		public float[] MM;
		public float[] GM;

		public int[] LCP;

		public int[] CardSlotLevelUnlock;
		public int[] ActiveCardLevelUnlock;

		public float LevelIncrement;
	}

	[System.Serializable]
	public class CardsStats
	{
		public CardRarityStats Common;
		public CardRarityStats Rare;
		public CardRarityStats Epic;
		public CardRarityStats Legendary;

		public CardStatsGeneral CardStatsGen;

		public void SetConstant()
		{
			// The null check runs before any write, so an incomplete config leaves every constant
			// unchanged.
			if(Common == null || Rare == null || Epic == null || Legendary == null || CardStatsGen == null)
			{
				Debug.LogError("Set Cards upgrade constatnts from null");
				return;
			}

			CardUpgradeConstants.UpgradesToLegendaryNeeded = CardStatsGen.UtLN;
			CardUpgradeConstants.PlayerMaxShields =	CardStatsGen.PMS;
			CardUpgradeConstants.OpponentMaxShields = CardStatsGen.OMS;
			CardUpgradeConstants.DefenseValForOneShield = CardStatsGen.DVf1S;
			CardUpgradeConstants.CardsBaseForLevel2 = CardStatsGen.CBfL2;
			CardUpgradeConstants.CardsBaseForLevel5 = CardStatsGen.CBfL5;
			CardUpgradeConstants.BeforeLevel5CardsInc = CardStatsGen.BL5CI;
			CardUpgradeConstants.AfterLevel5CardsInc = CardStatsGen.AL5CI;

			// Arrays are assigned by reference, so the constants share these arrays with this
			// config object.
			CardUpgradeConstants.LevelsCardPrice = CardStatsGen.LCP;
			CardUpgradeConstants.CardSlotLevelUnlock = CardStatsGen.CardSlotLevelUnlock;
			CardUpgradeConstants.ActiveCardLevelUnlock = CardStatsGen.ActiveCardLevelUnlock;


			CardUpgradeConstants.CommonMaxLevel = Common.ML;
			CardUpgradeConstants.RareMaxLevel = Rare.ML;
			CardUpgradeConstants.EpicMaxLevel = Epic.ML;
			CardUpgradeConstants.LegendaryMaxLevel = Legendary.ML;

			CardUpgradeConstants.BaseQualityCommon = Common.BQ;
			CardUpgradeConstants.BaseQualityRare = Rare.BQ;
			CardUpgradeConstants.BaseQualityEpic = Epic.BQ;
			CardUpgradeConstants.BaseQualityLegendary = Legendary.BQ;

			CardUpgradeConstants.BaseCoinPriceCommon = Common.BCP;
			CardUpgradeConstants.BaseCoinPriceRare = Rare.BCP;
			CardUpgradeConstants.BaseCoinPriceEpic = Epic.BCP;
			CardUpgradeConstants.BaseCoinPriceLegendary = Legendary.BCP;

			// The mapping is DM to TankModificators, GM to GoalKeeperModificators and MM to
			// AssassinModificators; the field order here does not follow the array names.
			CardUpgradeConstants.leveledPresets.AttackerModificators = CreateQualityMod(CardStatsGen.AM);
			CardUpgradeConstants.leveledPresets.TankModificators = CreateQualityMod(CardStatsGen.DM);
			CardUpgradeConstants.leveledPresets.GoalKeeperModificators = CreateQualityMod(CardStatsGen.GM);
			CardUpgradeConstants.leveledPresets.AssassinModificators = CreateQualityMod(CardStatsGen.MM);
			

			CardUpgradeConstants.leveledPresets.CommomCard = CreateCardClass(Common);
			CardUpgradeConstants.leveledPresets.RareCard = CreateCardClass(Rare);
			CardUpgradeConstants.leveledPresets.EpicCard = CreateCardClass(Epic);
			CardUpgradeConstants.leveledPresets.LegendaryCard = CreateCardClass(Legendary);

			// LevelIncrement is stored as a fraction and turned into a multiplier, e.g. 0.1 gives
			// 1.1.
			CardUpgradeConstants.LevelMultiplicator = CardStatsGen.LevelIncrement + 1;

			// An existing dictionary is cleared rather than replaced; without the Clear, a second
			// call would throw on the duplicate keys passed to Add.
			if(CardUpgradeConstants.LevelsCoinPrice == null)
			{
				CardUpgradeConstants.LevelsCoinPrice = new Dictionary<string, int[]>();
			}
			else
			{
				CardUpgradeConstants.LevelsCoinPrice.Clear();
			}

			// Coin prices are keyed by the rarity name string, e.g. "Common", while the XP table
			// below is keyed by the enum itself.
			CardUpgradeConstants.LevelsCoinPrice.Add(PlayerRarityTag.Common.ToString(), Common.CCI);
			CardUpgradeConstants.LevelsCoinPrice.Add(PlayerRarityTag.Rare.ToString(), Rare.CCI);
			CardUpgradeConstants.LevelsCoinPrice.Add(PlayerRarityTag.Epic.ToString(), Epic.CCI);
			CardUpgradeConstants.LevelsCoinPrice.Add(PlayerRarityTag.Legendary.ToString(), Legendary.CCI);

			if(CardUpgradeConstants.LevelsXPGaine == null)
			{
				CardUpgradeConstants.LevelsXPGaine = new Dictionary<PlayerRarityTag, int[]>();
			}
			else
			{
				CardUpgradeConstants.LevelsXPGaine.Clear();
			}
			
			CardUpgradeConstants.LevelsXPGaine.Add(PlayerRarityTag.Common, Common.XPAdd);
			CardUpgradeConstants.LevelsXPGaine.Add(PlayerRarityTag.Rare, Rare.XPAdd);
			CardUpgradeConstants.LevelsXPGaine.Add(PlayerRarityTag.Epic, Epic.XPAdd);
			CardUpgradeConstants.LevelsXPGaine.Add(PlayerRarityTag.Legendary, Legendary.XPAdd);
			
		}


		private CardUpgradeConstants.QualityModificator CreateQualityMod(float[] mods)
		{
			// Arrays with fewer than four values fall back to the default modifier, and values
			// past the fourth are ignored. A null array throws here.
			if(mods.Length >= 4)
			{
				return new CardUpgradeConstants.QualityModificator(mods[0],mods[1],mods[2],mods[3]);
			}
			return new CardUpgradeConstants.QualityModificator();
		}

		private CardUpgradeConstants.LevelIncrement CreateLevelIncrement(int[] inc)
		{
			// At least five values are needed, e.g. a four-element array yields the default
			// increment.
			if(inc.Length >= 5)
			{
				return new CardUpgradeConstants.LevelIncrement(inc[0],inc[1],inc[2],inc[3],inc[4]);
			}
			return new CardUpgradeConstants.LevelIncrement();
		}

		/// <summary>
		/// Only the four increment arrays are read here; CCI and XPAdd are consumed by the
		/// dictionaries in SetConstant instead.
		/// </summary>
		private CardUpgradeConstants.CardClass CreateCardClass(CardRarityStats card)
		{
			return new CardUpgradeConstants.CardClass
			{
				AttackerIncrement = CreateLevelIncrement(card.AI),
				DefenderIncrement = CreateLevelIncrement(card.DI),
				GoalkeeperIncrement = CreateLevelIncrement(card.GI),
				MidfielderIncrement = CreateLevelIncrement(card.MI)
			};
		}
	}

}

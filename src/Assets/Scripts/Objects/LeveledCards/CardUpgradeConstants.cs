/*
 * Holds the tuning numbers for card levelling and turns them into per-level values: attribute
 * stats, fighter damage and health, coin and card-copy prices, XP gains, ability multipliers, slot
 * unlocks, shield counts, and per-star upgrade costs, times and items. Most public overloads take
 * a CardID, fetch the cached Card or CardData, and pass on to one core overload that reads the
 * rarity and class tag from the card's Definition. GetLevelStats picks a base quality and a
 * LevelIncrement by rarity and a QualityModificator by class, then grows each stat linearly with
 * level. All state is static and can be changed at runtime. CardSlotLevelUnlock,
 * ActiveCardLevelUnlock, LevelsCoinPrice and LevelsXPGaine have no initializer here, so they must
 * be assigned before any method that indexes them runs, or that method throws
 * NullReferenceException.
 */
using System.Collections.Generic;
using System.Text;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using DorlaVia.Utils;
using UnityEngine;
using CardID = Assets.Scripts.Objects.LeveledCards.Presets.CardID;

namespace Assets.Scripts.Objects.LeveledCards
{
    public class CardUpgradeConstants
    {
        /// <summary>
        /// UpgradeCost(int, int) multiplies these by the next level, clamped to 1..50. For example,
        /// 3 stars at current level 4 costs 750 * 5 = 3750.
        /// </summary>
        public static int
            BaseCostStars1 = 250,
            BaseCostStars2 = 500,
            BaseCostStars3 = 750,
            BaseCostStars4 = 1000,
            BaseCostStars5 = 1250;

        /// <summary>
        /// UpgradeTime(int, int) multiplies these by the next level in the same way. For example, 2
        /// stars at current level 0 gives 60 * 1 = 60.
        /// </summary>
        public static int
            BaseTimeStars1 = 10,
            BaseTimeStars2 = 60,
            BaseTimeStars3 = 120,
            BaseTimeStars4 = 180,
            BaseTimeStars5 = 240;

        public static int
            QualityAdditionPerLevel = 5,
            MaxLevel = 50;
        
        public static int
            UpgradesToLegendaryNeeded = 200;

        /// <summary>
        /// DefenseValForOneShield is the divisor GetShieldsForDefense uses to turn a defense value
        /// into a whole number of shields.
        /// </summary>
        public static int        
            PlayerMaxShields = 5,
            OpponentMaxShields = 10,
            DefenseValForOneShield = 50;

        /// <summary>
        /// Entry i is the level at which slot i unlocks. GetLevelToUnlockSlot indexes it directly,
        /// and GetUnlockedSlotsByLevel counts the entries at or below a level, so the count does
        /// not depend on the entries being sorted.
        /// </summary>
        public static int[] CardSlotLevelUnlock;

        /// <summary>
        /// ActivePlayersSlots counts the entries at or below the player's level, so each entry adds
        /// one active slot once that level is reached.
        /// </summary>
        public static int[] ActiveCardLevelUnlock;

        public static int
            CardsBaseForLevel2 = 2,
            CardsBaseForLevel5 = 10,
            BeforeLevel5CardsInc = 2,
            AfterLevel5CardsInc = 5;

        /// <summary>
        /// IsUpgradable allows an upgrade only while the stored level is strictly below these. A
        /// Common card at level 40 can go no higher, and any rarity that matches none of the first
        /// three checks uses the Legendary cap.
        /// </summary>
        public static int
            CommonMaxLevel = 40,
            RareMaxLevel = 30,
            EpicMaxLevel = 12,
            LegendaryMaxLevel = 6;
        
        /// <summary>
        /// In GetLevelStats this is the level-1 Quality. It is also multiplied by the class
        /// coefficients to give each attribute's level-1 value.
        /// </summary>
        public static int
            BaseQualityCommon = 10, 
            BaseQualityRare = 100,
            BaseQualityEpic = 150,
            BaseQualityLegendary = 350;

        /// <summary>
        /// GetUpgradeCoinPrice raises any smaller level to this one, so its index level - 2 never
        /// goes below 0.
        /// </summary>
        public static int 
            MinBaseCoinLevel = 2;
        
        public static int 
            BaseCoinPriceCommon = 200,
            BaseCoinPriceRare = 1000,
            BaseCoinPriceEpic = 10000,
            BaseCoinPriceLegendary = 40000;             

        /// <summary>
        /// GetFighterLevelStats compounds this once per level above 1. Level 3 multiplies both
        /// damage and health by 1.1^2 = 1.21.
        /// </summary>
        public static float LevelMultiplicator = 1.1f;

        /// <summary>
        /// Index level - 2 gives the number of card copies needed to reach that level, so level 2
        /// needs 2 and level 13 needs 5000. Any level past 13 is clamped to the last entry.
        /// </summary>
        public static int[] LevelsCardPrice = new[] { 2, 5, 10, 20, 50, 100, 200, 400, 800, 1000, 2000, 5000 };

        /// <summary>
        /// Keyed by the rarity enum's ToString() name and indexed by level - 2. There is no clamp
        /// at the top, so each array must cover every level asked for, or the lookup throws.
        /// </summary>
        public static Dictionary<string, int[]> LevelsCoinPrice;
        /// <summary>
        /// Keyed by rarity and indexed by level - 2 in GetXPFromUpgrade, so index 0 is the XP for
        /// reaching level 2.
        /// </summary>
        public static Dictionary<PlayerRarityTag, int[]> LevelsXPGaine;
#region Structures
        //Structures
        public class FighterLevelStats
        {
            /// <summary>
            /// GetFighterLevelStats fills both values already scaled by LevelMultiplicator for the
            /// requested level.
            /// </summary>
            public float Damage;
            public float Health;

            public FighterLevelStats(float damage, float health)
            {
                Damage = damage;
                Health = health;
            }
        }

        /// <summary>
        /// Quality grows by the LevelIncrement quality step per level. Each other stat starts at
        /// base quality times its class coefficient, truncated to int.
        /// </summary>
        public class LevelStats
        {
            public int Quality;
            public int Attack;
            public int Speed;
            public int Defense;
            public int Goal;

            public LevelStats(int quality, int attack, int speed, int defense, int goal)
            {
                Quality = quality;
                Attack = attack;
                Speed = speed;
                Defense = defense;
                Goal = goal;
            }
        }

        /// <summary>
        /// GetLevelStats adds this once for every level above 1. CardClassToArray flattens it in
        /// the order Quality, Attack, Speed, Defense, Goal.
        /// </summary>
        public struct LevelIncrement
        { 
            public int Quality;
            public int Attack;
            public int Speed;
            public int Defense;
            public int Goal;

            public LevelIncrement(int quality, int attack, int speed, int defense, int goal)
            {
                Quality = quality;
                Attack = attack;
                Speed = speed;
                Defense = defense;
                Goal = goal;
            }
        }

        /// <summary>
        /// These are the fractions of base quality that become each attribute at level 1, and each
        /// preset's four coefficients sum to 1.0. For example, a Rare attacker gets (int)(100 *
        /// 0.5) = 50 attack.
        /// </summary>
        public struct QualityModificator
        {
            public float Attack;
            public float Speed;
            public float Defense;
            public float Goal;

            public QualityModificator(float attackCoef, float speedCoef, float defenseCoef, float goalCoef)
            {
                Attack = attackCoef;
                Speed = speedCoef;
                Defense = defenseCoef;
                Goal = goalCoef;
            }
        }

        public struct CoinClassIncrement
        {
            public int Common;
            public int Rare;
            public int Epic;
            public int Legendary;

            public CoinClassIncrement(int commonInc, int rareInc, int epicInc, int legendaryInc)
            {
                Common = commonInc;
                Rare = rareInc;
                Epic = epicInc;
                Legendary = legendaryInc;
            }
        }

        /// <summary>
        /// There is one increment set per class, selected by GetLevelIncrement: Attack uses
        /// AttackerIncrement, Tank uses DefenderIncrement, Assassin uses MidfielderIncrement and
        /// Support uses GoalkeeperIncrement.
        /// </summary>
        public struct CardClass
        {
            public int BaseQuality;                        // Caso não existisse o class bonus, seria a qualidade base 
            public LevelIncrement AttackerIncrement;       // Pra Cada classe um uma classe diferente de carta pode ganhar mais que as outras
            public LevelIncrement DefenderIncrement;       // Pra Cada classe um uma classe diferente de carta pode ganhar mais que as outras
            public LevelIncrement MidfielderIncrement;     // Pra Cada classe um uma classe diferente de carta pode ganhar mais que as outras
            public LevelIncrement GoalkeeperIncrement;     // Pra Cada classe um uma classe diferente de carta pode ganhar mais que as outras
        }

        /// <summary>
        /// GetQualityModificator maps Attack, Tank, Assassin and Support to the Attacker, Tank,
        /// Assassin and GoalKeeper modificators. GetLevelStats and GetIncrements pick one of the
        /// four CardClass presets by rarity.
        /// </summary>
        public struct LeveledPresets
        {
            public QualityModificator AttackerModificators;        // Modificadores por seguinte classe para os atributos da carta
            public QualityModificator TankModificators;
            public QualityModificator AssassinModificators;
            public QualityModificator GoalKeeperModificators;
            public CardClass CommomCard;                          // Presets para calcular a qualidade de cada raridade e classe
            public CardClass RareCard;
            public CardClass EpicCard;
            public CardClass LegendaryCard;
        }

        /// <summary>
        /// Within each rarity, every class shares the same Quality step (10, 45, 160, 480). The
        /// class therefore changes only how the per-level gain is split among attack, speed,
        /// defense and goal.
        /// </summary>
        public static LeveledPresets leveledPresets = new LeveledPresets
        {
            AttackerModificators = new QualityModificator(0.5f, 0.3f, 0.1f, 0.1f),
            TankModificators = new QualityModificator(0.1f, 0.2f, 0.5f, 0.2f),
            AssassinModificators = new QualityModificator(0.2f, 0.5f, 0.2f, 0.1f),
            GoalKeeperModificators = new QualityModificator(0.1f, 0.2f, 0.2f, 0.5f),
            
            CommomCard = new CardClass
            {
                AttackerIncrement = new LevelIncrement(10, 5, 3, 1, 1),
                DefenderIncrement = new LevelIncrement(10, 1, 2, 5, 2),
                GoalkeeperIncrement = new LevelIncrement(10, 1, 2, 2, 5),
                MidfielderIncrement = new LevelIncrement(10, 3, 5, 1, 1),
            },
            
            RareCard = new CardClass
            {
                AttackerIncrement = new LevelIncrement(45, 21, 12, 6, 6),
                DefenderIncrement = new LevelIncrement(45, 6, 9, 21, 9),
                GoalkeeperIncrement = new LevelIncrement(45, 6, 9, 9, 21),
                MidfielderIncrement = new LevelIncrement(45, 12, 21, 6, 6),
            },

            EpicCard = new CardClass
            {
                AttackerIncrement = new LevelIncrement(160, 80, 48, 16, 16),
                DefenderIncrement = new LevelIncrement(160, 16, 32, 80, 32),
                GoalkeeperIncrement = new LevelIncrement(160, 16, 32, 32, 80),
                MidfielderIncrement = new LevelIncrement(160, 48, 80, 16, 16),
            },

            LegendaryCard = new CardClass
            {
                AttackerIncrement = new LevelIncrement(480, 240, 144, 48, 48),
                DefenderIncrement = new LevelIncrement(480, 48, 96, 240, 96),
                GoalkeeperIncrement = new LevelIncrement(480, 48, 96, 96, 240),
                MidfielderIncrement = new LevelIncrement(480, 144, 240, 48, 48),
            },
        };
#endregion

        /// <summary>
        /// Reads the array directly, so an index outside CardSlotLevelUnlock throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int GetLevelToUnlockSlot(int index)
        {
            return CardSlotLevelUnlock[index];
        }

        /// <summary>
        /// The level is the level reached by the upgrade, so level 2 reads index 0. A level below 2
        /// gives a negative index and throws.
        /// </summary>
        public static int GetXPFromUpgrade(PlayerRarityTag rarity, int level)
        {
            var idx = level - 2;
            return LevelsXPGaine[rarity][idx];
        }

        /// <summary>
        /// For example, with unlock levels {1, 3, 5} and level 4, two entries qualify and the
        /// result is 2.
        /// </summary>
        public static int ActivePlayersSlots(int level)
        {
            int slotsQnt = 0;
            for (int i = 0; i < ActiveCardLevelUnlock.Length; i++)
            {
                if (ActiveCardLevelUnlock[i] <= level)
                {
                    slotsQnt++;
                }
            }
            return slotsQnt;
        } 

        /// <summary>
        /// Uses the level stored in the card's cached CardData.
        /// </summary>
        public static FighterLevelStats GetFighterLevelStats(CardID cardID)
        {
            return GetFighterLevelStats(cardID, CardData.GetCachedCardData(cardID).Level);
        }

        /// <summary>
        /// Level 1 and anything below it both give exponent 0, which returns the Definition's base
        /// values. Level 4 gives 1.1^3 = 1.331 times base for both damage and health.
        /// </summary>
        public static FighterLevelStats GetFighterLevelStats(CardID cardID, int level)
        {
            var card = Card.GetCachedCard(cardID);
            level = Mathf.Max(level - 1, 0);
            float health = card.Definition.Health * Mathf.Pow(LevelMultiplicator, level);
            float damage = card.Definition.Damage * Mathf.Pow(LevelMultiplicator, level);
            return new FighterLevelStats(damage, health);
        }

        /// <summary>
        /// Because damage and health share the same factor, this product grows by 1.21 per level.
        /// Level 3 is 1.1^4 ≈ 1.464 times the level-1 product.
        /// </summary>
        public static float GetFighterLevelQuality(CardID cardID, int level)
        {
            var stats = GetFighterLevelStats(cardID, level);
            return stats.Damage * stats.Health;
        }

        /// <summary>
        /// Worked example, Rare Attack at level 3: base 100 and increment (45, 21, 12, 6, 6), with
        /// level becoming 2. That gives quality 100 + 90 = 190, attack 50 + 42 = 92, speed 30 + 24
        /// = 54, defense 10 + 12 = 22 and goal 10 + 12 = 22.
        /// </summary>
        public static LevelStats GetLevelStats(CardID cardID, PlayerClassTag position, PlayerRarityTag rarity, int level)
        {
            int baseQuality;
            LevelIncrement levelIncrement;

            // Called before the rarity switch, so a class tag outside the four known ones throws
            // here even when the rarity is valid.
            var classModifiers = GetQualityModificator(position);
            
            switch (rarity)
            {
                case PlayerRarityTag.Common:
                    baseQuality = BaseQualityCommon;
                    levelIncrement = GetLevelIncrement(leveledPresets.CommomCard, position);
                    break;

                case PlayerRarityTag.Rare:
                    baseQuality = BaseQualityRare;
                    levelIncrement = GetLevelIncrement(leveledPresets.RareCard, position);
                    break;

                case PlayerRarityTag.Epic:
                    baseQuality = BaseQualityEpic;
                    levelIncrement = GetLevelIncrement(leveledPresets.EpicCard, position);
                    break;

                case PlayerRarityTag.Legendary:
                    baseQuality = BaseQualityLegendary;
                    levelIncrement = GetLevelIncrement(leveledPresets.LegendaryCard, position);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException();
            }

            // After this decrement, level 1 adds no increments. This overload does not clamp, so
            // level 0 would subtract one full increment; the Card overload clamps to 1 first.
            level--; // Normal att calc
            
            var quality = baseQuality + level * levelIncrement.Quality; // Normal att calc
            var attr = new LevelStats(
                quality,
                (int)(baseQuality * classModifiers.Attack) + level * levelIncrement.Attack,
                (int)(baseQuality * classModifiers.Speed) + level * levelIncrement.Speed,
                (int)(baseQuality * classModifiers.Defense) + level * levelIncrement.Defense,
                (int)(baseQuality * classModifiers.Goal) + level * levelIncrement.Goal);
            
            return attr;
        }        

        private static int GetCoinBasePrice(PlayerRarityTag playerRarity)
        {
            switch (playerRarity)
            {
                case PlayerRarityTag.Common:
                    return BaseCoinPriceCommon;
                case PlayerRarityTag.Rare:
                    return BaseCoinPriceRare;
                case PlayerRarityTag.Epic:
                    return BaseCoinPriceEpic;
                case PlayerRarityTag.Legendary:
                    return BaseCoinPriceLegendary;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(playerRarity));
            }
        }

        private static int GetCoinClassIncrement(PlayerRarityTag playerRarity, CoinClassIncrement classIncrement)
        {
            switch (playerRarity)
            {
                case PlayerRarityTag.Common:
                    return classIncrement.Common;
                case PlayerRarityTag.Rare:
                    return classIncrement.Rare;
                case PlayerRarityTag.Epic:
                    return classIncrement.Epic;
                case PlayerRarityTag.Legendary:
                    return classIncrement.Legendary;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(playerRarity));
            }
        }

        /// <summary>
        /// The Support class maps to the goalkeeper increments and Assassin to the midfielder ones.
        /// Any other tag throws ArgumentOutOfRangeException.
        /// </summary>
        private static LevelIncrement GetLevelIncrement(CardClass cardClass, PlayerClassTag position)
        {
            switch (position)
            {
                case PlayerClassTag.Attack:
                    return cardClass.AttackerIncrement;
                case PlayerClassTag.Tank:
                    return cardClass.DefenderIncrement;
                case PlayerClassTag.Assassin:
                    return cardClass.MidfielderIncrement;
                case PlayerClassTag.Support:
                    return cardClass.GoalkeeperIncrement;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(position));
            }
        }

        /// <summary>
        /// Uses the same class mapping as GetLevelIncrement, with Support reading the GoalKeeper
        /// coefficients.
        /// </summary>
        private static QualityModificator GetQualityModificator(PlayerClassTag position)
        {
            switch (position)
            {
                case PlayerClassTag.Attack:
                    return leveledPresets.AttackerModificators;
                case PlayerClassTag.Tank:
                    return leveledPresets.TankModificators;
                case PlayerClassTag.Assassin:
                    return leveledPresets.AssassinModificators;
                case PlayerClassTag.Support:
                    return leveledPresets.GoalKeeperModificators;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(position));
            }
        }

        /// <summary>
        /// Returns null when the card has no Definition and raises levels below 1 to 1 before
        /// delegating to the core overload.
        /// </summary>
        public static LevelStats GetLevelStats(Card card, int level)
        {
            if (card.Definition == null)
                return null;
            if (level < 1)
                level = 1;

            var position = card.Definition.ClassTag;
            var rarity = card.Definition.RarityTag;

            return GetLevelStats(card.CardID, position, rarity, level);
        }

        // Preço para o level informado (level que resulta do upgrade)
        public static int GetUpgradeCoinPrice(Card card, int level)
        {
	        // After the clamp, level 5 reads index 3 of the rarity's array. A rarity name missing
	        // from LevelsCoinPrice throws KeyNotFoundException.
	        if( level < MinBaseCoinLevel ) level = MinBaseCoinLevel;

			var coinBase = LevelsCoinPrice[card.Definition.RarityTag.ToString()];
            return coinBase[level-2];
        }

        /// <summary>
        /// Prices the next level, one above the cached card's stored level.
        /// </summary>
        public static int GetUpgradeCoinPrice(CardID cardId)
        {
            var card = Card.GetCachedCard(cardId);
            return GetUpgradeCoinPrice(card, card.Data.Level + 1);
        }

        public static int GetUpgradeCoinPrice(CardID cardId, int level)
        {
            return GetUpgradeCoinPrice(Card.GetCachedCard(cardId), level);
        }

        /// <summary>
        /// Uses the card's stored level from its Data.
        /// </summary>
        public static LevelStats GetLevelStats(Card card)
        {
            return GetLevelStats(card, card.Data.Level);
        }

        public static LevelStats GetLevelStats(CardID cardId)
        {
            return GetLevelStats(Card.GetCachedCard(cardId));
        }

        public static LevelStats GetLevelStats(CardID cardId, int level)
        {
            return GetLevelStats(Card.GetCachedCard(cardId), level);
        }

        /// <summary>
        /// Returns 1 for a null card or for any rarity without a case. Otherwise the thresholds
        /// shrink with rarity, so Legendary cards reach the top multiplier by level 3.
        /// </summary>
        public static float GetAbilityMultiplier(Card card, int level)
        {
            if (card == null)
                return 1;

            switch (card.Definition.RarityTag)
            {
                case PlayerRarityTag.Common:
                    return GetAbilityMultiplier(level, 10, 20, 30);
                case PlayerRarityTag.Rare:
                    return GetAbilityMultiplier(level, 8, 16, 24);
                case PlayerRarityTag.Epic:
                    return GetAbilityMultiplier(level, 3, 6, 9);
                case PlayerRarityTag.Legendary:
                    return GetAbilityMultiplier(level, 1, 2, 3);
            }
            return 1;
        }

        /// <summary>
        /// Steps up at each limit. For example, with Rare limits 8, 16 and 24, level 7 gives 1,
        /// level 16 gives 1.6 and level 24 gives 2.
        /// </summary>
        private static float GetAbilityMultiplier(int level, int limit1, int limit2, int limit3)
        {
            if (level < limit1)
            {
                return 1;
            }
            if (level < limit2)
            {
                return 1.3f;
            }
            if (level < limit3)
            {
                return 1.6f;
            }
            return 2;
        }

        /// <summary>
        /// A missing cached card counts as not upgradable. Otherwise the Card overload decides.
        /// </summary>
        public static bool IsUpgradable(CardID cardID)
        {
            var card = Card.GetCachedCard(cardID);
            if (card == null)
                return false;
            return IsUpgradable(card);
        }

        /// <summary>
        /// The nested ifs form one chain, so the card must exist, be owned, be below its rarity cap
        /// and have enough copies. For example, a level-3 card needs LevelsCardPrice[2] = 10 copies
        /// to reach level 4.
        /// </summary>
        public static bool IsReadyToUprgrade(CardID cardID)
        {
            var card = Card.GetCachedCard(cardID);

            if(card != null)
                if(card.Data.Owned)
            if (IsUpgradable(card))
            {
                var cardsOwned = card.Data.NumOfCardsOwned;
                var quantityNeeded = GetNeededCardsForLevelUpgrade(card.Data.Level + 1);

                if (cardsOwned >= quantityNeeded)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Expects a non-null card, since it reads card.Data directly, and returns false when Data
        /// or Definition is null or the card is not owned.
        /// </summary>
        public static bool IsUpgradable(Card card)
        {
            if (card.Data == null || !card.Data.Owned || card.Definition == null)
                return false;
            if (card.Definition.RarityTag == PlayerRarityTag.Common)
                return card.Data.Level < CommonMaxLevel;
            if (card.Definition.RarityTag == PlayerRarityTag.Rare)
                return card.Data.Level < RareMaxLevel;
            if (card.Definition.RarityTag == PlayerRarityTag.Epic)
                return card.Data.Level < EpicMaxLevel;
            return card.Data.Level < LegendaryMaxLevel;
        }

        /// <summary>
        /// Levels 1 and 2 both need 2 copies. Level 20 clamps its index min(11, 18) to 11 and needs
        /// 5000.
        /// </summary>
        public static int GetNeededCardsForLevelUpgrade(int level)
        {
            if (level < 2)
                level = 2;

            level = Mathf.Min(LevelsCardPrice.Length - 1, level - 2);

            return LevelsCardPrice[level];
        }

        /// <summary>
        /// Performs ceiling division. A value of 120 gives 2 with remainder 20 and so 3 shields,
        /// 100 gives exactly 2 and 0 gives 0. A negative value has a non-positive remainder and is
        /// not rounded up.
        /// </summary>
        public static int GetShieldsForDefense(int defenseVal)
        {
            int div = defenseVal / DefenseValForOneShield;
            int mod = defenseVal % DefenseValForOneShield;

            return mod > 0 ? div + 1 : div;
        }

        public static CurrencyAmount[] UpgradeItems(CardID cardID)
        {
            var cardData = CardData.GetCachedCardData(cardID);

            if (cardData == null) return null;

            return null;
        }
        
        /// <summary>
        /// Counts the CardSlotLevelUnlock entries at or below the given level, the same way
        /// ActivePlayersSlots counts ActiveCardLevelUnlock.
        /// </summary>
        public static int GetUnlockedSlotsByLevel(int level)
        {
            int slotsQnt = 0;
            for (int i = 0; i < CardSlotLevelUnlock.Length; i++)
            {
                if (CardSlotLevelUnlock[i] <= level)
                {
                    slotsQnt++;
                }
            }
            return slotsQnt;
        }

        /// <summary>
        /// Prices the step to the next level, with stars clamped to 1..5 and the next level clamped
        /// to 1..50, so one of the five cases always fills all three entries.
        /// </summary>
        public static CurrencyAmount[] UpgradeItems(int stars, int currenctLevel)
        {
            currenctLevel = currenctLevel + 1;

            CurrencyAmount[] results = new CurrencyAmount[3];
            stars = MathHelper.Limit(stars, 1, 5);
            currenctLevel = MathHelper.Limit(currenctLevel, 1, 50);

            switch (stars)
            {
                case 1:
                    results[0] = new CurrencyAmount(CurrencyID.Dumb1, 0);
                    results[1] = new CurrencyAmount(CurrencyID.Spring1, 0);
                    results[2] = new CurrencyAmount(CurrencyID.Wing1, 0);
                    break;
                case 2:
                    results[0] = new CurrencyAmount(CurrencyID.Dumb1, 4);
                    results[1] = new CurrencyAmount(CurrencyID.Spring1, 5);
                    results[2] = new CurrencyAmount(CurrencyID.Wing1, 5);
                    break;
                case 3:
                    results[0] = new CurrencyAmount(CurrencyID.Dumb1, 9);
                    results[1] = new CurrencyAmount(CurrencyID.Spring1, 10);
                    results[2] = new CurrencyAmount(CurrencyID.Wing1, 10);
                    break;
                case 4:
                    results[0] = new CurrencyAmount(CurrencyID.Dumb1, 14);
                    results[1] = new CurrencyAmount(CurrencyID.Spring1, 15);
                    results[2] = new CurrencyAmount(CurrencyID.Wing1, 15);
                    break;
                case 5:
                    results[0] = new CurrencyAmount(CurrencyID.Dumb1, 19);
                    results[1] = new CurrencyAmount(CurrencyID.Spring1, 20);
                    results[2] = new CurrencyAmount(CurrencyID.Wing1, 20);
                    break;
            }

            // Worked example: 2 stars at current level 3 gives next level 4 and base (4, 5, 5).
            // Adding (4 - 1) / 3 = 1 to each gives (5, 6, 6), and 4 % 9 = 4 adds one to the second
            // entry, giving (5, 7, 6).
            AddShiftedAmount(results, currenctLevel);

            return results;
        }

        /// <summary>
        /// Every item gains (amount - 1) / 3. On top of that, a nine-step pattern keyed on amount %
        /// 9 adds one to some items; for example, amount 9 gives +2 each plus +1 each from case 0.
        /// The caller clamps amount to at least 1.
        /// </summary>
        private static void AddShiftedAmount(CurrencyAmount[] upgradeItems, int amount)
        {
            int mod = amount % 9;
            int div = (amount - 1) / 3;

            upgradeItems[0].Value += div;
            upgradeItems[1].Value += div;
            upgradeItems[2].Value += div;

            switch (mod)
            {
                case 1:
                    upgradeItems[0].Value += 1;
                    break;
                case 2:
                    upgradeItems[1].Value += 1;
                    upgradeItems[2].Value += 1;
                    break;
                case 3:
                    upgradeItems[0].Value += 1;
                    upgradeItems[1].Value += 1;
                    upgradeItems[2].Value += 1;
                    break;
                case 4:
                    upgradeItems[1].Value += 1;
                    break;
                case 5:
                    upgradeItems[0].Value += 1;
                    upgradeItems[2].Value += 1;
                    break;
                case 6:
                    upgradeItems[0].Value += 1;
                    upgradeItems[1].Value += 1;
                    upgradeItems[2].Value += 1;
                    break;
                case 7:
                    upgradeItems[2].Value += 1;
                    break;
                case 8:
                    upgradeItems[0].Value += 1;
                    upgradeItems[1].Value += 1;
                    break;
                case 0:
                    upgradeItems[0].Value += 1;
                    upgradeItems[1].Value += 1;
                    upgradeItems[2].Value += 1;
                    break;
            }
        }

        /// <summary>
        /// Builds a text table for rows 1 to 50, where row i passes i as the current level and so
        /// shows the items for level i + 1. Rows 49 and 50 match because both next levels clamp to
        /// 50.
        /// </summary>
        public static string TestUpgradeItems(int stars)
        {
            StringBuilder sb = new StringBuilder(500);
            sb.Append(stars);
            sb.Append(" stars:\n");
            for (int i = 1; i <= 50; i++)
            {
                sb.Append(i + ":\t");
                CurrencyAmount[] amount = UpgradeItems(stars, i);
                if (amount.Length > 0)
                {
                    sb.Append(amount[0].ToCustomString());
                    sb.Append(", ");
                }
                if (amount.Length > 1)
                {
                    sb.Append(amount[1].ToCustomString());
                    sb.Append(", ");
                }
                if (amount.Length > 2)
                {
                    sb.Append(amount[2].ToCustomString());
                    sb.Append(", ");
                }
                sb.Append("\n");
            }

            return sb.ToString();
        }


        public static int UpgradeCost(CardID cardID)
        {
            if (cardID == CardID.Undefined) return 1000000;

            var cardData = CardData.GetCachedCardData(cardID);

            if (cardData == null) return 1000000;

            return 666;
        }

        /// <summary>
        /// The next level is clamped to 50, so current levels 49 and above all cost the same. Stars
        /// clamped to 5 fall into the default case.
        /// </summary>
        public static int UpgradeCost(int stars, int currenctLevel)
        {
            currenctLevel = currenctLevel + 1;
            stars = MathHelper.Limit(stars, 1, 5);
            currenctLevel = MathHelper.Limit(currenctLevel, 1, 50);

            switch (stars)
            {
                case 1:
                    return BaseCostStars1 * currenctLevel;
                case 2:
                    return BaseCostStars2 * currenctLevel;
                case 3:
                    return BaseCostStars3 * currenctLevel;
                case 4:
                    return BaseCostStars4 * currenctLevel;
                default:
                    return BaseCostStars5 * currenctLevel;
            }
        }

        public static int UpgradeTime(CardID cardID)
        {
            if (cardID == CardID.Undefined) return 1000000;

            var cardData = CardData.GetCachedCardData(cardID);

            if (cardData == null) return 1000000;

            return 1;
        }

        /// <summary>
        /// Uses the same clamping as UpgradeCost. For example, 5 stars at current level 9 gives 240
        /// * 10 = 2400.
        /// </summary>
        public static int UpgradeTime(int stars, int currenctLevel)
        {
            currenctLevel = currenctLevel + 1;
            stars = MathHelper.Limit(stars, 1, 5);
            currenctLevel = MathHelper.Limit(currenctLevel, 1, 50);

            switch (stars)
            {
                case 1:
                    return BaseTimeStars1 * currenctLevel;
                case 2:
                    return BaseTimeStars2 * currenctLevel;
                case 3:
                    return BaseTimeStars3 * currenctLevel;
                case 4:
                    return BaseTimeStars4 * currenctLevel;
                default:
                    return BaseTimeStars5 * currenctLevel;
            }
        }

        /// <summary>
        /// Returns the five increments for the rarity and class. An unmatched rarity keeps the
        /// Common preset, and an unmatched class returns the initial one-element array holding 0.
        /// </summary>
        public static int[] GetIncrements(PlayerRarityTag rarity, PlayerClassTag classTag)
        {
            CardClass cardclass = leveledPresets.CommomCard;
            switch (rarity)
            {
                case PlayerRarityTag.Common:
                    cardclass = leveledPresets.CommomCard;
                    break;
                case PlayerRarityTag.Rare:
                    cardclass = leveledPresets.RareCard;
                    break;
                case PlayerRarityTag.Epic:
                    cardclass = leveledPresets.EpicCard;
                    break;
                case PlayerRarityTag.Legendary:
                    cardclass = leveledPresets.LegendaryCard;
                    break;
            }
            int[] increments = new int[1];
            switch (classTag)
            {
                case PlayerClassTag.Attack:
                    increments = CardClassToArray(cardclass.AttackerIncrement);
                    break;
                case PlayerClassTag.Tank:
                    increments = CardClassToArray(cardclass.DefenderIncrement);
                    break;
                case PlayerClassTag.Support:
                    increments = CardClassToArray(cardclass.GoalkeeperIncrement);
                    break;
                case PlayerClassTag.Assassin:
                    increments = CardClassToArray(cardclass.MidfielderIncrement);
                    break;
            }
            return increments;
        }

        /// <summary>
        /// Uses the same order as the LevelIncrement constructor: Quality, Attack, Speed, Defense,
        /// Goal.
        /// </summary>
        private static int[] CardClassToArray(LevelIncrement cardclass)
        {
            int[] tmp = new int[5];
            tmp[0] = cardclass.Quality;
            tmp[1] = cardclass.Attack;
            tmp[2] = cardclass.Speed;
            tmp[3] = cardclass.Defense;
            tmp[4] = cardclass.Goal;
            return tmp;
        }
    }
}

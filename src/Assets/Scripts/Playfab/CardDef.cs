/*
 * Holds one card's stats in short-named serializable fields and converts between that record and a
 * CardDefinition. CreateDefinition parses the ID and asks the LeveledCardPresets singleton for an
 * existing definition. If one exists, that same object is overwritten in place; otherwise a fresh
 * instance is created. It then copies every field across, casting the integer codes to their
 * enums. CardDefFromCardDefinition runs the same mapping in reverse.
 */
using UnityEngine;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.Ability;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.SpecialAbility;
using Assets.Scripts.Core;
using Assets.Scripts.Utils.I2Utils;

namespace Assets.Scripts.Playfab
{
	[System.Serializable]
	public class CardDef
	{
		public string ID;
		
		public int CT;
		public int RT;

		public int AfA;
		
		public float Dmg;
		public float HP;
		public float Size;
		public int aLvl;
		public int Trgr;
		public int Trgt;
		public int Actn;
		public float aParam;
		public float aLimit;
		public float aLvlInc;
		public int aLvlType;
		public bool aBench;

		public CardDefinition CreateDefinition()
		{
			// An unknown ID string does not throw here; StringToID turns it into CardID.Undefined,
			// and that value is still written into the definition below.
			CardID cardID = StringToID(ID);
			
			CardDefinition cardDefinition = Singleton<LeveledCardPresets>.Instance.GetCardDefinition(cardID);
			// When the presets already hold a definition for this ID, every assignment below
			// mutates the preset object itself rather than a copy.
			if(cardDefinition == null)
			{
				cardDefinition = CardDefinition.CreateInstance<CardDefinition>();
			}

			cardDefinition.CardID = cardID;
			cardDefinition.NameTerm = new I2ColoredTermSelector();
			// The localization term is built from the raw ID string, so ID "X" gives the term
			// "DeathmatchPlayers/X" even when parsing failed.
			cardDefinition.NameTerm.Term = "DeathmatchPlayers/"+ID;
			cardDefinition.AvailableFromArena = AfA;
			// Enum casts do not validate, so an integer with no matching member is stored as-is.
			cardDefinition.ClassTag = (PlayerClassTag)CT;
			cardDefinition.RarityTag = (PlayerRarityTag)RT;
			// Legendary cards get Boot whatever their class; every other rarity gets the ability
			// mapped from its class.
			if(cardDefinition.RarityTag != PlayerRarityTag.Legendary)
			{
				cardDefinition.DefaultAbility = GetAbilityType(cardDefinition.ClassTag);
			}
			else
			{
				cardDefinition.DefaultAbility = AbilityType.Boot;
			}
			cardDefinition.Damage = Dmg;
			cardDefinition.Health = HP;
			cardDefinition.SizeMultiplier = Size;
			cardDefinition.SpecialAbilityFromLevel = aLvl;
			cardDefinition.SpecialAbilityTarget = (SpecialAbilityTarget)Trgt;
			cardDefinition.SpecialAbilityTrigger = (SpecialAbilityTrigger)Trgr;
			cardDefinition.SpecialAbilityAction = (SpecialAbilityAction)Actn;
			cardDefinition.SpecialAbilityParamBase = aParam;
			cardDefinition.SpecialAbilityLimit = aLimit;
			cardDefinition.SpecialAbilityLevelIncrement = aLvlInc;
			cardDefinition.bSpecialAbilityWorksOffBench = aBench;
			cardDefinition.SpecialAbilityLevelingType = (SpecialAbilityLevelingType)aLvlType;

			return cardDefinition;
		}
		public static CardDef CardDefFromCardDefinition(CardDefinition def)
		{
			return new CardDef
			{
                ID = def.CardID.ToString(),
                CT = (int)def.ClassTag,
                RT = (int)def.RarityTag,
                AfA = def.AvailableFromArena,
                Dmg = def.Damage,
                HP = def.Health,
                Size = def.SizeMultiplier,
                aLvl = def.SpecialAbilityFromLevel,
                Trgr = (int)def.SpecialAbilityTrigger,
                Trgt = (int)def.SpecialAbilityTarget,
                Actn = (int)def.SpecialAbilityAction,
                aParam = def.SpecialAbilityParamBase,
                aLimit = def.SpecialAbilityLimit,
                aLvlInc = def.SpecialAbilityLevelIncrement,
                aLvlType = (int)def.SpecialAbilityLevelingType,
                aBench = def.bSpecialAbilityWorksOffBench
			};

		}

		/// <summary>
		/// Enum.Parse is case-sensitive and also accepts numeric strings, so "3" yields (CardID)3
		/// even if undefined. A null string raises ArgumentNullException, which derives from
		/// ArgumentException, so it also returns Undefined.
		/// </summary>
		public static CardID StringToID(string stringID)
		{
			try
			{
				CardID cID = (CardID)System.Enum.Parse(typeof (CardID), stringID);
				return cID;
			}
			catch(System.ArgumentException)
			{
				return CardID.Undefined;
			}
		}

		public static AbilityType GetAbilityType(PlayerClassTag classTag)
		{
			switch(classTag)
			{
				case PlayerClassTag.Attack:
				{
					return AbilityType.Boot;
				}
				case PlayerClassTag.Tank:
				{
					return AbilityType.Boxer;
				}
				case PlayerClassTag.Assassin:
				{
					return AbilityType.Farts;
				}
				case PlayerClassTag.Support:
				{
					return AbilityType.ScorpionMagnet;
				}
			}
			// Any class tag not matched above, such as a goalkeeper-style or unknown value, falls
			// through to AbilityType.None.
			return AbilityType.None;
		}


	}
}

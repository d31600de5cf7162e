/*
 * Unity singleton holding the card definitions and presentation assets set in the inspector:
 * rarity backgrounds and colors, class icons, ability sprites and localization terms. Initialize
 * builds an ID lookup and an ID list from the definitions, and SetNewCardsDefinitions swaps the
 * array and rebuilds both. Switch getters map rarity and class enums onto the serialized fields
 * and throw ArgumentOutOfRangeException for values they don't list. The ownership and quality
 * queries join each definition with the cached card or card data.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Objects.Ability;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab.Data;
using Assets.Scripts.Utils.I2Utils;
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards
{
  public class LeveledCardPresets : Core.Singleton<LeveledCardPresets>
  {
    /// <summary>
    /// A list of card definitions
    /// </summary>
    [SerializeField] 
    private CardDefinition[] _cardDefinitions;

    /// <summary>
    /// Backgrounds for different player rarity tiers
    /// </summary>
    [Space(5)]
    public Sprite BkgForCommonCard;
    public Sprite BkgForRareCard;
    public Sprite BkgForEpicCard;
    public Sprite BkgForLegendaryCard;

    /// <summary>
    /// Colors for different player rarity tiers
    /// </summary>
    [Space(5)]
    public Color ColorForCommonCard;
    public Color ColorForRareCard;
    public Color ColorForEpicCard;
    public Color ColorForLegendaryCard;

    /// <summary>
    /// Player's classes icons
    /// </summary>
    [Space(5)]
    public Sprite AttackerIcon;
    public Sprite DefenderIcon;
    public Sprite MidfielderIcon;
    public Sprite GoalkeeperIcon;

    /// <summary>
    /// A sprite for each skill available
    /// </summary>
    [Space(5)]
    public Sprite AbilityBootSprite;
    public Sprite AbilityBoxSprite;
    public Sprite AbilityFartSprite;
    public Sprite AbilityScorpionMagnetSprite;

    [Space(5)]
    public I2TermSelector AttackerTerm;
    public I2TermSelector DefenderTerm;
    public I2TermSelector MidfielderTerm;
    public I2TermSelector GoalKeeperTerm;

    [Space(5)]
    public I2TermSelector CommonTerm;
    public I2TermSelector RareTerm;
    public I2TermSelector EpicTerm;
    public I2TermSelector LegendaryTerm;

    public Avatars AvatarsDefinition;
    /// <summary>
    /// A cache for all available card IDs.
    /// </summary>
    [NonSerialized]
    private List<CardID> _availableCardIDs;

    /// <summary>
    /// A lookup of card definitions by card ID
    /// </summary>
    [NonSerialized]
    private readonly Dictionary<CardID, CardDefinition> _cardDictionary = new Dictionary<CardID, CardDefinition>();

    /// <summary>
    /// Hands out the serialized array itself, which is null when none is assigned.
    /// </summary>
    public CardDefinition[] CardDefinitions
    {
      get { return _cardDefinitions == null ? null : _cardDefinitions; }
    }

    /// <summary>
    /// Returns null for an ID absent from the lookup, including every call made before Initialize
    /// has filled it.
    /// </summary>
    public CardDefinition GetCardDefinition(CardID cardID)
    {
      CardDefinition cardDef;
      return _cardDictionary.TryGetValue(cardID, out cardDef) ? cardDef : null;
    }

    public Sprite GetBackgroundSprite(PlayerRarityTag rarity)
    {
      switch (rarity)
      {
        case PlayerRarityTag.Common:
          return BkgForCommonCard;
        case PlayerRarityTag.Rare:
          return BkgForRareCard;
        case PlayerRarityTag.Epic:
          return BkgForEpicCard;
        case PlayerRarityTag.Legendary:
          return BkgForLegendaryCard;
        default:
          throw new ArgumentOutOfRangeException("rarity");
      }
    }

    /// <summary>
    /// Falls back to AbilityFartSprite when the definition's avatar has no active ability sprite.
    /// </summary>
    public Sprite GetAbilitySprite(CardDefinition definition)
    {
      Sprite sprite = definition.AvatarDefinition.ActiveAbilitySprite;
      return sprite != null ? sprite : AbilityFartSprite;
    }

    public Sprite GetAbilitySprite(Card card)
    {
      return GetAbilitySprite(card.Definition);
    }

    public Sprite GetAbilitySprite(CardID card)
    {
      var definition = GetCardDefinition(card);
      return GetAbilitySprite(definition);
    }

    /// <summary>
    /// Maps each ability type to a fixed term string; None gives null, and unlisted values throw.
    /// </summary>
    public string GetPlayerDefaultAbilityTerm(AbilityType abilityType)
    {
      switch (abilityType)
      {
        case AbilityType.None:
          return null;
        case AbilityType.Boot:
          return "Shoe";
        case AbilityType.Farts:
          return "Fart";
        case AbilityType.Boxer:
          return "Punch";
        case AbilityType.ScorpionMagnet:
          return "ToiletBell";
        default:
          throw new ArgumentOutOfRangeException("abilityType");
      }
    }

    public Color GetBackgroundColor(PlayerRarityTag rarity)
    {
      switch (rarity)
      {
        case PlayerRarityTag.Common:
          return ColorForCommonCard;
        case PlayerRarityTag.Rare:
          return ColorForRareCard;
        case PlayerRarityTag.Epic:
          return ColorForEpicCard;
        case PlayerRarityTag.Legendary:
          return ColorForLegendaryCard;
        default:
          throw new ArgumentOutOfRangeException("rarity");
      }
    }

    /// <summary>
    /// Tank maps to the defender icon, Assassin to the midfielder icon and Support to the
    /// goalkeeper icon. GetPlayerClassTerm and CardUtils.HaveCardAvailablePerClassTag use the same
    /// mapping.
    /// </summary>
    public Sprite GetPlayerClassSprite(PlayerClassTag playerClass)
    {
      switch (playerClass)
      {
        case PlayerClassTag.Attack:
          return AttackerIcon;
        case PlayerClassTag.Tank:
          return DefenderIcon;
        case PlayerClassTag.Assassin:
          return MidfielderIcon;
        case PlayerClassTag.Support:
          return GoalkeeperIcon;
        default:
          throw new ArgumentOutOfRangeException("playerClass");
      }
    }

    public I2TermSelector GetPlayerClassTerm(PlayerClassTag playerClass)
    {
      switch (playerClass)
      {
        case PlayerClassTag.Attack:
          return AttackerTerm;
        case PlayerClassTag.Tank:
          return DefenderTerm;
        case PlayerClassTag.Assassin:
          return MidfielderTerm;
        case PlayerClassTag.Support:
          return GoalKeeperTerm;
        default:
          throw new ArgumentOutOfRangeException("playerClass");
      }
    }
    
    public I2TermSelector GetPlayerRarityTerm(PlayerRarityTag playerRarity)
    {
      switch (playerRarity)
      {
        case PlayerRarityTag.Common:
          return CommonTerm;
        case PlayerRarityTag.Rare:
          return RareTerm;
        case PlayerRarityTag.Epic:
          return EpicTerm;
        case PlayerRarityTag.Legendary:
          return LegendaryTerm;
        default:
          throw new ArgumentOutOfRangeException("playerRarity");
      }
    }

    /// <summary>
    /// Returns the cached list itself, so changes made by a caller alter it; it is null until
    /// Initialize runs.
    /// </summary>
    public List<CardID> GetAllAvailableCardIDs()
    {
      return _availableCardIDs;
    }

    /// <summary>
    /// Builds the lookup and the ID list in definition order and expects a non-null array.
    /// Dictionary.Add throws ArgumentException on a duplicate CardID. The lookup is not cleared
    /// here, so a second run must be preceded by clearing it, as SetNewCardsDefinitions does.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();

      _availableCardIDs = new List<CardID>(_cardDefinitions.Length);
      for (int i = 0; i < _cardDefinitions.Length; ++i)
      {
        var cardDefinition = _cardDefinitions[i];
        var cardId = cardDefinition.CardID;
        _cardDictionary.Add(cardId, cardDefinition);
        _availableCardIDs.Add(cardId);
      }
    }

    /// <summary>
    /// Counts by the cached Card's Unlocked flag; returns 0 when no definitions are loaded.
    /// </summary>
    public int GetNumOfUnlockedCards()
    {
      if (_cardDefinitions != null)
      {
        var cardsCount = 0;
        for (var i = 0; i < _cardDefinitions.Length; i++)
        {
          var cardId = _cardDefinitions[i].CardID;
          var card = Card.GetCachedCard(cardId);
          if (card.Unlocked)
            cardsCount++;
        }
        return cardsCount;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// Returns null when no definitions are loaded, otherwise a list that may be empty. Each ID is
    /// parsed back from the data's CardFullID string.
    /// </summary>
    public List<CardID> GetOwnedCards()
    {
      List<CardID> ownedCards = null;
      
      if (_cardDefinitions != null)
      {
        ownedCards = new List<CardID>();
        for (var i = 0; i < _cardDefinitions.Length; i++)
        {
          var cardId = _cardDefinitions[i].CardID;
          var cardData = Data.Cards.CardData.GetCachedCardData(cardId);
          if (cardData.Owned)
            ownedCards.Add(CardIDUtils.ToEnum(cardData.CardFullID));
        }

      }

      return ownedCards;
    }

    /// <summary>
    /// Returns the first owned card in definition order, or Undefined when none is owned.
    /// </summary>
    public CardID GetFirstOwnedCard()
    {
      if (_cardDefinitions != null)
      {
        for (var i = 0; i < _cardDefinitions.Length; i++)
        {
          var cardId = _cardDefinitions[i].CardID;
          var data = Data.Cards.CardData.GetCachedCardData(cardId);
          if (data.Owned)
            return CardIDUtils.ToEnum(data.CardFullID);
        }
      }
      return CardID.Undefined;
    }
    
    public int GetNumOfOwnedCards()
    {
      if (_cardDefinitions != null)
      {
        var cardsCount = 0;
        for (var i = 0; i < _cardDefinitions.Length; i++)
        {
          var cardId = _cardDefinitions[i].CardID;
          var cardData = Data.Cards.CardData.GetCachedCardData(cardId);
          if (cardData.Owned)
            cardsCount++;
        }
        return cardsCount;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// The strict comparison keeps the earliest card on ties, and starting at -1 lets a quality of
    /// 0 win. Example: owned qualities 120, 150, 150 pick the second card.
    /// </summary>
    public CardID GetBestQualityOwnedCardID()
    {
      var bestCardId = CardID.Undefined;
      
      if (_cardDefinitions != null)
      {
        var maxQuality = -1;
        for (var i = 0; i < _cardDefinitions.Length; i++)
        {
          
          var cardId = _cardDefinitions[i].CardID;
          var card = Card.GetCachedCard(cardId);
          if (card.Data.Owned && card.GetQuality() > maxQuality)
          {
            
            bestCardId = cardId;
            maxQuality = card.GetQuality();
          }
        }
      }

      return bestCardId;
    }

    /// <summary>
    /// The lookup is cleared first because Initialize adds every ID again and Add would throw on
    /// IDs already present. The list is rebuilt from scratch, and base.Initialize runs again.
    /// </summary>
    public void SetNewCardsDefinitions(CardDefinition[] cards)
    {
      _cardDefinitions = cards;
      _cardDictionary.Clear();
      Initialize();
    }
  }
}

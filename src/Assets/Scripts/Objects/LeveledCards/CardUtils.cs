/*
 * Static helpers that read and change the player's card collection through the cached Card and
 * CardData objects, then persist the changes with the LeveledCardsDS, HintsDS and CampaignGlobalDS
 * saves. The queries walk LeveledCardPresets.Instance.CardDefinitions and look up each ID in the
 * cache, so the presets must already be loaded. AddCards takes a save flag so that
 * UnlockAndAddCards can apply a whole batch and save once at the end. That save is followed by a
 * server call and a change signal.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Cards;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab;
using UnityEngine;
using Object = System.Object;

namespace Assets.Scripts.Objects.LeveledCards
{ 
  public class CardUtils
  {
    public static bool IsCardUnlocked(CardID cardID)
    {
      var card = Card.GetCachedCard(cardID);
      // A missing cached card counts as locked, so IsCardLocked returns true for unknown IDs.
      return card != null && card.Unlocked;
    }

    public static bool IsCardLocked(CardID cardID)
    {
      return !IsCardUnlocked(cardID);
    }

    /// <summary>
    /// Resets level, ownership and count to their unowned values instead of subtracting, and saves
    /// at once; returns false only when no cached data exists.
    /// </summary>
    public static bool RemoveCards(CardID cardID)
    {
      var cardData = CardData.GetCachedCardData(cardID);

      if (cardData != null)
      {
        cardData.Level = 0;
        cardData.Owned = false;
        cardData.NumOfCardsOwned = 0;
        LeveledCardsDS.Save();

        return true;
      }

      return false;
    }

    /// <summary>
    /// First ownership marks the card as new and raises the collection hint, except for the two
    /// default cards. Level is raised to at least 1 and the count is added to. Example: an unowned
    /// card with Level 0 and count 0 after AddCards(id, 3) has Owned true, Level 1 and count 3.
    /// With save false, neither store is written, and the caller must call SaveData.
    /// </summary>
    public static bool AddCards(CardID cardID, int numOfCards, bool save = true)
    {
      var card = Card.GetCachedCard(cardID);
      var cardData = card.Data;

      if (cardData != null)
      {
        if (!cardData.Owned)
        {
          cardData.Owned = true;

          if (cardID != CardIDUtils.ToEnum(CardIDUtils.Default) && cardID != CardIDUtils.ToEnum(CardIDUtils.DefaultSecond))
          {
            cardData.NewCard = true;
            HintsData.NewPlayerInCollection = true;

            if (save)
            {
              HintsDS.Save();
            }
          }
        }

        if (cardData.Level < 1)
        {
          cardData.Level = 1;
        }

        cardData.NumOfCardsOwned += numOfCards;

        if (save)
        {
          LeveledCardsDS.Save();
        }

        return true;
      }

      return false;
    }

    public static void SaveData()
    {
      HintsDS.Save();
      LeveledCardsDS.Save();
    }

    public static void UnlockAndAddCards(System.Collections.Generic.List<CardAmount> cards, bool localOnly = false)
    {
      for (var nA = 0; nA < cards.Count; nA++)
      {
        CardAmount cardAmount = cards[nA];
        var playerCard = Card.GetCachedCard(cardAmount.CardID);
        
        // Ownership is read before AddCards runs, because AddCards sets Owned.
        var cardNotOwned = !playerCard.Data.Owned;
        AddCards(cardAmount.CardID, cardAmount.Value, false);
        if(cardNotOwned)
        {
          // For cards that were unowned, the Value in the caller's list is raised by one after the
          // local add. Example: Value 3 adds 3 locally, and 4 is in the list handed to
          // PlayfabManager.
          cards[nA].Value = cards[nA].Value+1;
        }
      }

      // localOnly skips only the server call; saving and the change signal still happen.
      if (!localOnly)
      {
        PlayfabManager.Instance.AddCard(cards);
      }

      SaveData();
      CardData.SignalNotifyChange.Dispatch();
    }

    /// <summary>
    /// Unlike AddCards, this refuses locked cards and overwrites the count instead of adding. It
    /// sets NewCard on first ownership even for the default cards, and it always saves.
    /// </summary>
    public static bool SetCards(CardID cardID, int numOfCards)
    {
      var card = Card.GetCachedCard(cardID);
      var cardData = card.Data;

      if (cardData != null)
      {
        if (!card.Unlocked)
        {
          return false;
        }

        if (!cardData.Owned)
        {
          cardData.Owned = true;
          cardData.NewCard = true;
        }

        if (cardData.Level < 1)
        {
          cardData.Level = 1;
        }

        cardData.NumOfCardsOwned = numOfCards;
        LeveledCardsDS.Save();

        return true;
      }

      return false;
    }

    /// <summary>
    /// Only an owned card can become current; the choice is saved to campaign data first, then
    /// reported to InventoryServer.
    /// </summary>
    public static bool SelectCard(CardID cardID)
    {
      var isOwned = CardData.GetCachedCardData(cardID).Owned;
      if (isOwned)
      {
        CampaignGlobalData.CurrentLeveledCardID = cardID;
        CampaignGlobalDS.Save();

        InventoryServer.Instance.UpdateSelectedCard(cardID);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Picks uniformly among unlocked cards of the rarity. The locked list is filled only for Epic
    /// with includeLockedCards, and it holds every Epic definition whether locked or not. That list
    /// is drawn from only when no unlocked match exists. Any other case with no match returns
    /// Undefined.
    /// </summary>
    public static CardID GetCardWithRarity(PlayerRarityTag rarity, bool includeLockedCards = false)
    {
      var lockedCards = new System.Collections.Generic.List<CardID>();
      var unlockedCards = new System.Collections.Generic.List<CardID>();
      
      var cards = LeveledCardPresets.Instance.CardDefinitions;
      if (cards != null)
      {
        foreach (var card in cards)
        {
          var playerCard = Card.GetCachedCard(card.CardID);
          if(playerCard != null && playerCard.Unlocked && card.RarityTag == rarity)
            unlockedCards.Add(card.CardID);
          if (includeLockedCards && rarity == PlayerRarityTag.Epic && card.RarityTag == rarity)
            lockedCards.Add(card.CardID);
        }
      }
      else
      {
        return CardID.Undefined;
      }

      if (unlockedCards.Count > 0)
      {
        return unlockedCards[Random.Range(0, unlockedCards.Count)];
      }
      else if (rarity == PlayerRarityTag.Epic && includeLockedCards)
      {
        var lockedCardId = lockedCards[Random.Range(0, lockedCards.Count)];
        return lockedCardId;
      }

      return CardID.Undefined;
    }

    /// <summary>
    /// Returns an empty array both when no definitions are loaded and when no owned card matches.
    /// </summary>
    public static CardID[] GetCardOwnedWithRarity(PlayerRarityTag rarity)
    {
      var cardsWithRarity = new System.Collections.Generic.List<CardID>();
      var cards = LeveledCardPresets.Instance.CardDefinitions;
      if (cards != null)
      {
        foreach (var card in cards)
        {
          var playerCard = Card.GetCachedCard(card.CardID);
          if (playerCard != null && playerCard.Data.Owned && card.RarityTag == rarity)
            cardsWithRarity.Add(card.CardID);
        }
      }
      else
      {
        return cardsWithRarity.ToArray();
      }

      return cardsWithRarity.ToArray();
    }

    public static CardID GetRandomCard()
    {
      var cards = LeveledCardPresets.Instance.CardDefinitions;

      if (cards != null)
        return cards[Random.Range(0, cards.Length)].CardID;
      else
        return CardID.Undefined;
    }

    /// <summary>
    /// Fills every slot of the caller's array with distinct random IDs. The index advances only
    /// when a pick is accepted, so the loop ends only if the definitions hold at least as many
    /// distinct IDs as there are slots.
    /// </summary>
    public static void GetRandomCards(ref CardID[] cardIDs)
    {
      var cards = LeveledCardPresets.Instance.CardDefinitions;
      if (cardIDs == null || cards == null)
        return;

      for (var i = 0; i < cardIDs.Length;)
      {
        var next = cards[Random.Range(0, cards.Length)].CardID;
        var isUnique = false;

        for (var j = 0; j < i; j++)
        {
          if (next == cardIDs[j])
          {
            // The flag is set when the pick already occupies an earlier slot, and such a pick is
            // discarded and drawn again.
            isUnique = true;
            break;
          }
        }
                
        if (!isUnique)
        {
          cardIDs[i] = next;
          i++;
        }
      }
    }
    
    /// <summary>
    /// Counts how many of the four team positions in campaign data hold a card.
    /// </summary>
    public static int GetNumOfOccupiedTeamSlots()
    {
      var numOccupied = 0;
      if (CampaignGlobalData.AttackerEnumID != CardID.Undefined)
        numOccupied++;
      if (CampaignGlobalData.DefenderEnumID != CardID.Undefined)
        numOccupied++;
      if (CampaignGlobalData.MidfielderEnumID != CardID.Undefined)
        numOccupied++;
      if (CampaignGlobalData.GoalKeeperEnumID != CardID.Undefined)
        numOccupied++;
      return numOccupied;
    }
    /// <summary>
    /// Reports for each team position whether any owned card has the matching class: Attack gives
    /// attacker, Assassin gives midfielder, Tank gives defender and Support gives goalkeeper.
    /// </summary>
    public static void HaveCardAvailablePerClassTag(out bool haveAttacker, out bool haveMidfielder, out bool haveDefender, out bool haveGoalkeeper )
    {
      haveAttacker = false;
      haveMidfielder = false;
      haveDefender = false;
      haveGoalkeeper = false;
      foreach (var card in LeveledCardPresets.Instance.CardDefinitions)
      {
        var cardID = card.CardID;
        var cardData = CardData.GetCachedCardData(cardID);
        if(cardData.Owned)
        {
          switch(card.ClassTag)
          {
            case PlayerClassTag.Attack:
              haveAttacker = true;
              break;
            case PlayerClassTag.Assassin:
              haveMidfielder = true;
              break;
            case PlayerClassTag.Tank:
              haveDefender = true;
              break;
              case PlayerClassTag.Support:
                haveGoalkeeper = true;
                break;
                
          }
        }
      }
      
    }

    /// <summary>
    /// Same count as LeveledCardPresets.GetNumOfOwnedCards, but IDs whose cached Card is null are
    /// skipped.
    /// </summary>
    public static int GetNumOfOwnedCards()
    {
      var cards = LeveledCardPresets.Instance.CardDefinitions;

      var cardsCount = 0;

      if (cards != null)
      {
        for (var i = 0; i < cards.Length; i++)
        {
          var card = cards[i];
          var playerCard = Card.GetCachedCard(card.CardID);
          if (playerCard != null && playerCard.Data.Owned)
          {
            cardsCount++;
          }
        }
      }

      return cardsCount;
    }
  }
}

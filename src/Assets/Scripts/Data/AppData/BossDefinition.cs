/*
 * Boss data read from a PlayFab JSON object. Name, Lvl, Country and the cards are taken when
 * present, and the field defaults stay otherwise. GetCards turns the loaded cards into level card
 * setups.
 */
using System;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.Utils;
using PlayFab.Json;
using UnityEngine;

namespace Assets.Scripts.Data.AppData {
	public class BossDefinition
	{
		public LoadedCard[] Cards;
		public string Name = "Undefined";
		public int Lvl = 1;
		public string Country = "CZ";
		public int RewardCrowns = 100;

		public BossDefinition(JsonObject json)
		{
			if (json.ContainsKey("Name") && json["Name"] is string)
			{
				Name = json["Name"] as string;
			}
			// Lvl has no type check, so Convert.ToInt32 throws for a value it cannot convert, such
			// as a non-numeric string.
			if (json.ContainsKey("Lvl"))
			{
				Lvl = Convert.ToInt32(json["Lvl"]);
			}
			if (json.ContainsKey("Country") && json["Country"] is string)
			{
				Country = json["Country"] as string;
			}
			if (json.ContainsKey("Cards") && json["Cards"] is JsonArray)
			{
				JsonArray cardsJson = (JsonArray)json["Cards"];
				Cards = new LoadedCard[cardsJson.Count];
				for (int i = 0; i < cardsJson.Count; i++)
				{
					var card = new LoadedCard();
					// Each entry is cast to JsonObject, so a non-object entry throws. A card
					// without ID or BaseLvl keeps LoadedCard's defaults for that field.
					JsonObject cardJson = (JsonObject)cardsJson[i];
					if (cardJson.ContainsKey("ID") && cardJson["ID"] is string)
					{
						card.ID = cardJson["ID"] as string;
					}
					if (cardJson.ContainsKey("BaseLvl"))
					{
						card.Level = Convert.ToInt32(cardJson["BaseLvl"]);
					}
					Cards[i] = card;
				}
			}
			else
			{
				// Cards stays null on this path, so GetCards must not be called for such a boss.
				Debug.LogError("Not loaded cards for boss with name " + Name);
			}
		}

		/// <summary>
		/// Builds one setup per loaded card in the same order. For example, a card with BaseLvl 3
		/// gives Level 3, and its string ID passes through CardIDUtils.ToEnum.
		/// </summary>
		public LevelCardSetup[] GetCards()
		{
			var cards = new LevelCardSetup[Cards.Length];
			for (int i = 0; i < Cards.Length; i++)
			{
				var card = new LevelCardSetup();
				card.CardID = CardIDUtils.ToEnum(Cards[i].ID);
				card.Level = Cards[i].Level;
				cards[i] = card;
			}
			return cards;
		}
	}
}

using System.Collections.Generic;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Objects.LeveledCards
{
	/// <summary>
	/// Defines amount of 1 card
	/// </summary>
	[System.Serializable]
	public class CardAmount
	{
		public CardID CardID;
		public int Value;

		public CardAmount()
		{
		}

		public CardAmount(CardID cardID, int value)
		{
			CardID = cardID;
			Value = value;
		}

		public void Set(CardID cardID, int value)
		{
			CardID = cardID;
			Value = value;
		}

		public CardAmount Copy()
		{
			return new CardAmount(CardID, Value);
		}

		public static CardAmount GetNew(CardID cardID, int value)
		{
			return new CardAmount(cardID, value);
		}

		public string ToCustomString()
		{
			string s = CardID.ToString();
			s += ":" + Value;
			return s;
		}

		/// <summary>
		/// Merge 2 CardAmounts to 1, adding source to dest
		/// </summary>
		public static void MergeCardAmounts(ref List<CardAmount> destCardAmounts, List<CardAmount> sourceCardAmounts)
		{
			for (int i = 0; i < sourceCardAmounts.Count; i++)
			{
				AddCardAmount(ref destCardAmounts, sourceCardAmounts[i]);
			}
		}

		/// <summary>
		/// Adds card and amount to list, if list already contains card ID that it will add value to it
		/// </summary>
		public static void AddCardAmount(ref List<CardAmount> cardAmounts, CardID cardID, int amount)
		{
			if (cardAmounts == null || cardID == CardID.Undefined || amount <= 0)
			{
				return;
			}
			for (int i = 0; i < cardAmounts.Count; i++)
			{
				CardAmount p = cardAmounts[i];

				if (p.CardID == cardID)
				{
					p.Value += amount;
					return;
				}
			}

			cardAmounts.Add(new CardAmount(cardID, amount));
		}

		/// <summary>
		/// Adds card and amount to list, if list already contains card ID that it will add value to it
		/// </summary>
		public static void AddCardAmount(ref List<CardAmount> cardAmounts, CardAmount cardAmount)
		{
			if (cardAmounts == null || cardAmount.CardID == CardID.Undefined || cardAmount.Value <= 0)
			{
				return;
			}
			for (int i = 0; i < cardAmounts.Count; i++)
			{
				CardAmount p = cardAmounts[i];

				if (p.CardID == cardAmount.CardID)
				{
					p.Value += cardAmount.Value;
					return;
				}
			}

			cardAmounts.Add(cardAmount.Copy());
		}
	}
}

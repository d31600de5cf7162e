/*
 * Plain holder pairing a card ID with an owned count and a level.
 */
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.Scripts.Playfab
{
	public class CardInfo
	{
		public CardID ID;
		public int Count;
		public int level;
	}
}

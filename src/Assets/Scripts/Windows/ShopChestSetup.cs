/*
 * Serializable pairing of a shop chest and its purchase price; the constructor sets neither.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Objects.Chests;

namespace Assets.Scripts.Windows
{
	[System.Serializable]
	public class ShopChestSetup
	{
		public Chest Chest;
		public CurrencyAmount PurchasePrice;

		public ShopChestSetup()
		{
		}
	}
}

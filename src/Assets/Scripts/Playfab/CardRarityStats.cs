/*
 * Per-rarity upgrade settings; CardsStats.SetConstant copies them into CardUpgradeConstants, and
 * each increment array needs at least five entries.
 */
namespace Assets.Scripts.Playfab
{
	[System.Serializable]
	public class CardRarityStats
	{
		public int RT;
		public int ML;
		public int BQ;
		public int BCP;
		public int[] AI;
		public int[] DI;
		public int[] GI;
		public int[] MI;
		public int[] CCI;
		public int[] XPAdd;
	}
}

/*
 * Plain data holder for one opponent's identity, crowns, country, XP, type and card setups.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Playfab.Data
{
	using Screens.LevelScreen;
	using Assets.Scripts.Playfab;

	public class OpponentData
	{
		public string PlayfabID;
		public string Name;
		public int Crowns;
		public string Country;
		public int XP;
		public OpponentType Type;
		public List<LevelCardSetup> Cards;
	}
}

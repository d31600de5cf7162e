/*
 * Maps a match's level to a difficulty multiplier: 1 for level 1, Match2Mod for 2, and Match3Mod
 * for anything else, including 0.
 */
using System;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
	[Serializable]
	public class MatchDifficulties
	{
		public float Match2Mod = 1.25f;
		public float Match3Mod = 1.5f;

		public float GetMultiplierForLevel(int matchLevel)
		{
			switch (matchLevel)
			{
			case 1: return 1;
			case 2: return Match2Mod;
			case 3:
			default: return Match3Mod;
			}
		}
	}
}

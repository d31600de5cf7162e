/*
 * Soccer match data adding an AlreadyPlayed flag, which WriteDefaults resets to false after the
 * base defaults.
 */
using System;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
	[Serializable]
	public class SoccerMatchSO : Match.ASeasonMatchSO
	{
		public bool AlreadyPlayed;

		public override void WriteDefaults()
		{
			base.WriteDefaults();

			AlreadyPlayed = false;
		}
	}
}

/*
 * Concrete season reward that adds the granted MultiReward and the sprite shown for it.
 */
using System;
using Assets.Scripts.Data.ConditionalReward;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Reward
{
	[Serializable]
	public class SeasonReward : ASeasonReward
	{
		public MultiReward Reward;
        public UnityEngine.Sprite RewardIcon;
    }
}

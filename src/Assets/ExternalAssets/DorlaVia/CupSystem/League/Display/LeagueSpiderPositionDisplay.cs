/*
 * A spider position display bound to the league cup's spider data. It shows an end-position reward
 * only when the final team ID is the player's team, and hides the reward object in every other
 * case.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Spider;
using Assets.ExternalAssets.DorlaVia.CupSystem.Spider.Display;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League.Display
{
    public class LeagueSpiderPositionDisplay : SpiderPositionDisplay
    {
        protected override SpiderSO GetSpiderSO()
        {
            if (LeagueCup.Instance == null)
                return null;
            return LeagueCup.Instance.SpiderSO;
        }

        protected override void UpdateReward(int position, string finalTeamID)
        {
            // Without a reward object there is nothing to show or hide, so the method returns at
            // once.
            if (RewardGO == null)
                return;
            
            // A different team, or a missing currency display, hides the reward object.
            if (RewardCurrencyDisplay != null && (GetSpiderSO().PlayerTeam == finalTeamID))
            {
                CurrencyAmount Reward = LeagueCup.Instance.GetEndPositionReward(position);

                // A missing reward, or an amount of zero or less, hides the object instead of
                // showing an empty amount.
                if (Reward == null || Reward.Value <= 0)
                {
                    RewardGO.SetActive(false);
                }
                else
                {
                    RewardGO.SetActive(true);
                    RewardCurrencyDisplay.SetCurrency(Reward);
                }
            }
            else
            {
                RewardGO.SetActive(false);
            }
        }
    }   
}

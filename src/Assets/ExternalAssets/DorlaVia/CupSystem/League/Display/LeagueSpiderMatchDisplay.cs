/*
 * Supplies the league cup's spider data to the spider match display, or null while
 * LeagueCup.Instance is not set.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Spider;
using Assets.ExternalAssets.DorlaVia.CupSystem.Spider.Display;
using Assets.Scripts.Core;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League.Display
{
    public class LeagueSpiderMatchDisplay : SpiderMatchDisplay
    {
        protected override SpiderSO GetSpiderSO()
        {
            if (LeagueCup.Instance == null)
                return null;
            return LeagueCup.Instance.SpiderSO;
        }
    }
}

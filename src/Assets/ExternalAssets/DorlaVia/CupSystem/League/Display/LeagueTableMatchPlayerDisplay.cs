/*
 * Binds the table match player display to the league cup's table data and to the league cup's
 * table reward for each match result.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Table;
using Assets.ExternalAssets.DorlaVia.CupSystem.Table.Display;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League.Display
{
    public class LeagueTableMatchPlayerDisplay : TableMatchPlayerDisplay
    {
        protected override TableSO GetTableSO()
        {
            if (LeagueCup.Instance == null)
                return null;
            return LeagueCup.Instance.TableSO;
        }

        protected override CurrencyAmount GetReward(MatchResult matchResult)
        {
            // The reward is chosen by the match result through the league cup's GetTableReward.
            return LeagueCup.Instance.GetTableReward(matchResult);
        }
    }
}

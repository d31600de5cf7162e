/*
 * Supplies the league cup's table data to the table position display, or null while
 * LeagueCup.Instance is not set.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Table;
using Assets.ExternalAssets.DorlaVia.CupSystem.Table.Display;
using Assets.Scripts.Core;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League.Display
{
    public class LeagueTablePositionDisplay : TablePositionDisplay
    {
        protected override TableSO GetTableSO()
        {
            if (LeagueCup.Instance == null)
                return null;
            return LeagueCup.Instance.TableSO;
        }
    }
}

/*
 * Provides inspector buttons for testing the LeagueCup singleton. CreateLeague builds a league of
 * groups A–H with the chosen group and team, WinMatch and LooseMatch force a result for the
 * player's current match, and UpdateTableGraphic re-sends the table change signal. The public
 * fields point at the live save objects so they can be watched in the inspector. Start reads them
 * from the singleton, which must exist by then.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Table;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Core;
using static Assets.Scripts.Core.Game;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Core.View.Screen;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.ExternalAssets.DorlaVia.CupSystem.Spider;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League
{
    public class LeagueTester : MonoBehaviour, IInspectable
    {
        public CupGroupID SelectGroupID;
        public Teams.TeamID SelectTeamID;
        public Table.TableSO TableSO;
        public Spider.SpiderSO SpiderSO;
        public LeagueCupSO LeagueCupSO;

        void Start()
        {
            TableSO = LeagueCup.Instance.TableSO;
            SpiderSO = LeagueCup.Instance.SpiderSO;
            LeagueCupSO = LeagueCup.Instance.LeagueSO;
        }

        [ShowAsButton]
        public void CreateLeague()
        {
            // Eight groups give the sixteen teams that OnStateChange places in the bracket.
            LeagueCup.Instance.CreateCup(
                new CupGroupID[]
                {
                    CupGroupID.GroupA,
                    CupGroupID.GroupB,
                    CupGroupID.GroupC,
                    CupGroupID.GroupD,
                    CupGroupID.GroupE,
                    CupGroupID.GroupF,
                    CupGroupID.GroupG,
                    CupGroupID.GroupH
                },
                SelectGroupID, SelectTeamID);

            // Refreshes the table and spider references after creation; LeagueCupSO is not
            // reassigned.
            TableSO = LeagueCup.Instance.TableSO;
            SpiderSO = LeagueCup.Instance.SpiderSO;
        }

        [ShowAsButton]
        public void WinMatch()
        {
            // The current match is null when no stage is running, so the button then does nothing.
            var match = LeagueCup.Instance.GetCurrentMatch();
            if (match == null)
            {
                return;
            }

            // The player's team can be on either side, so the scores are set so that the selected
            // team wins 3–0 in both cases.
            if (match.Team1 == LeagueCup.Instance.SelectedTeamID.ToStringID())
            {
                match.Score1 = 3;
                match.Score2 = 0;

                LeagueCup.Instance.CompleteCurrentMatch(match);
            }
            else
            {
                match.Score1 = 0;
                match.Score2 = 3;

                LeagueCup.Instance.CompleteCurrentMatch(match);
            }
        }

        [ShowAsButton]
        public void LooseMatch()
        {
            var match = LeagueCup.Instance.GetCurrentMatch();
            if (match == null)
            {
                return;
            }

            if (match.Team1 == LeagueCup.Instance.SelectedTeamID.ToStringID())
            {
                match.Score1 = 0;
                match.Score2 = 3;

                LeagueCup.Instance.CompleteCurrentMatch(match);
            }
            else
            {
                match.Score1 = 3;
                match.Score2 = 0;

                LeagueCup.Instance.CompleteCurrentMatch(match);
            }
        }


        [ShowAsButton]
        public void UpdateTableGraphic()
        {
            // The null-conditional skips the dispatch when no table is assigned; otherwise
            // listeners receive the current table again without any data change.
            TableSO?.OnChangeSignal.Dispatch(TableSO);
        }
    }
}

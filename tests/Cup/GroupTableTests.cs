/*
 * Checks the league table's round handling and the generated results of matches the player does
 * not play. The first test completes the player's round, saves through GlobalData.TableDS and
 * reads the table back through a new JSDataStorage with the same keys; the second samples 200
 * knock-out results between a strong and a weak team.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Table;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data;
using UnityEngine;
using Xunit;
using GameTests.View;

namespace GameTests.Cup
{
    public class GroupTableTests
    {
        public GroupTableTests()
        {
            ViewHost.FreshEngine();
        }

        [Fact]
        public void ARoundTakesThePlayersResultFillsTheOtherMatchesAndIsSavedWithTheStandings()
        {
            var table = GlobalData.TableData;
            string[] teams = { "Team01", "Team02", "Team03", "Team04" };
            table.InitializeTable(teams, "Team01", 1);
            var couple = table.GetCurrentMatchCoupleForPlayer();
            // The player, index 0, may sit on either side of the couple, so the opponent is
            // whichever side is not 0.
            int opponent = couple.TeamA == 0 ? couple.TeamB : couple.TeamA;

            // Team 0 is recorded as scoring 3 and receiving 1; the last argument, 5, is the number
            // of goal chances given to the other match, as the comment below states.
            table.CompleteCurrentMatch(0, 3, 1, 5);
            GlobalData.TableDS.Save();

            // A second storage over the same keys loads what Save wrote, so the assertions check
            // persisted values rather than the table in memory.
            var reloaded = new JSDataStorage<TableSO>("tbdt", "tabulka").Data;
            Assert.Equal(1, reloaded.GetMatchesWon(0));
            Assert.Equal(1, reloaded.GetMatchesLost(opponent));
            Assert.Equal(3, reloaded.GetGoalsScored(0));
            Assert.Equal(1, reloaded.GetGoalsReceived(0));
            int goals = 0, played = 0;
            for (int i = 0; i < teams.Length; i++)
            {
                played += reloaded.GetMatchesWon(i) + reloaded.GetMatchesDrew(i) + reloaded.GetMatchesLost(i);
                goals += reloaded.GetGoalsScored(i);
                // Goal difference must equal scored minus received for every team, including those
                // of the generated match.
                Assert.Equal(reloaded.GetGoalsScored(i) - reloaded.GetGoalsReceived(i), reloaded.GetGoalDifference(i));
            }
            // Every team played once; the other match was generated with five chances of a goal.
            Assert.Equal(4, played);
            // 3 + 1 from the player's match plus 5 from the generated one makes 9.
            Assert.Equal(4 + 5, goals);
        }

        [Fact]
        public void GeneratedKnockOutResultsHaveAWinnerAndFavourTheSkilledTeam()
        {
            var definitions = ScriptableObject.CreateInstance<TeamDefinitions>();
            definitions.List.Add(new TeamDefinition { TeamID = (TeamID)1, Skill = 9f });
            definitions.List.Add(new TeamDefinition { TeamID = (TeamID)2, Skill = 1f });
            Resources.Register("CupTeamDefinitions", definitions);

            int wins = 0;
            for (int i = 0; i < 200; i++)
            {
                // Each knock-out result must have a winner, and team 1, with skill 9, must beat
                // team 2, with skill 1, in more than 150 of the 200 samples.
                var result = TeamPresets.GenerateMatchResult((TeamID)1, (TeamID)2, false, 4);
                Assert.NotEqual(result.Score1, result.Score2);
                if (result.Score1 > result.Score2) wins++;
            }
            Assert.True(wins > 150);
        }
    }
}

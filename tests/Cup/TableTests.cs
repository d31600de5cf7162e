/*
 * Checks the round-robin pairing used by the league table, how a two-team match names its winner
 * and loser as scores change or after a surrender, and the points and goal difference of a team's
 * stats.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ExternalAssets.DorlaVia.CupSystem.Table;
using Xunit;

namespace GameTests.Cup
{
    public class TableTests
    {
        [Fact]
        public void RoundRobinPairsEveryTeamWithEveryOtherOnce()
        {
            const int teams = 6;
            var pairs = new HashSet<(int, int)>();
            // 6 teams play rounds 0 to 4; each round must use all 6 teams exactly once and no
            // pairing may repeat.
            for (int round = 0; round < teams - 1; round++)
            {
                var couples = TableRoundRobinUtils.GetCouplesForRound(teams, round);
                var playing = couples.SelectMany(c => new[] { c.TeamA, c.TeamB }).ToList();
                Assert.Equal(teams, playing.Distinct().Count());
                // Pairs are stored smaller index first, so A against B and B against A count as
                // the same pairing, and a repeat makes Add return false.
                foreach (var c in couples) Assert.True(pairs.Add((System.Math.Min(c.TeamA, c.TeamB), System.Math.Max(c.TeamA, c.TeamB))));
            }
            // 6 * 5 / 2 = 15, so every pairing occurred exactly once.
            Assert.Equal(teams * (teams - 1) / 2, pairs.Count);
            // Round 6 lies past the last round, 4, and gives null.
            Assert.Null(TableRoundRobinUtils.GetCouplesForRound(teams, teams));
        }

        [Fact]
        public void MatchWinnerFollowsScoreChangesAndSurrenderDecidesATie()
        {
            var match = new TwoTeamTableMatch { Player1Score = 2, Player2Score = 1 };
            Assert.Equal(TablePlayerIndex.Player1, match.GetWinner());

            match.Player2Score = 3;
            Assert.Equal(TablePlayerIndex.Player2, match.GetWinner());
            Assert.Equal(TablePlayerIndex.Player1, match.GetLooser());

            match.Player1Score = 3;
            // At 3 to 3 the winner is Undefined; after Player1 surrenders, Player1 is the loser
            // and the match counts as played.
            Assert.Equal(TablePlayerIndex.Undefined, match.GetWinner());
            match.CompleteBySurrender(TablePlayerIndex.Player1);
            Assert.Equal(TablePlayerIndex.Player1, match.GetLooser());
            Assert.True(match.Played);
        }

        [Fact]
        public void TablePointsCountThreeForAWinAndOneForADraw()
        {
            var stats = new TeamTableStats(1, "team", matchesWon: 2, matchesDraw: 1, matchesLost: 3, goalsScored: 5, goalsReceived: 8);
            // 2 wins * 3 + 1 draw * 1 = 7 points, and 5 scored - 8 received = -3.
            Assert.Equal(7, stats.Points());
            Assert.Equal(-3, stats.GoalDifference());
        }
    }
}

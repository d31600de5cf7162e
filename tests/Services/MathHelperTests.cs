/*
 * Samples RandomChestDefinition.PickChest 2000 times over four chests weighted 0, 1, 0 and 3, and
 * checks that zero-weight entries never come up and that picks split by weight.
 */
using System;
using System.Linq;
using Assets.Scripts.Objects.Chests;
using UnityEngine;
using Xunit;
using GameTests.View;

namespace GameTests.Services
{
    public class MathHelperTests
    {
        public MathHelperTests()
        {
            ViewHost.FreshEngine();
        }

        [Fact]
        public void RandomChestNeverPicksAChestOfZeroWeight()
        {
            var chests = new[]
            {
                new ChestProbability { Weight = 0f },
                new ChestProbability { Weight = 1f },
                new ChestProbability { Weight = 0f },
                new ChestProbability { Weight = 3f }
            };
            var definition = new RandomChestDefinition { Chests = chests };

            var picks = Enumerable.Range(0, 2000).Select(i => Array.IndexOf(chests, definition.PickChest())).ToList();

            Assert.DoesNotContain(0, picks);
            Assert.DoesNotContain(2, picks);
            int heavy = picks.Count(p => p == 3);
            // Index 3 holds 3 of the 4 units of total weight, so about 1500 of the 2000 picks are
            // expected; the range allows 150 either way, and every other pick must be index 1.
            Assert.InRange(heavy, 1350, 1650);
            Assert.Equal(2000 - heavy, picks.Count(p => p == 1));
        }
    }
}

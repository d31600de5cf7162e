/*
 * Checks that TrackingPool calls its factory only when no released item is free, hands a released
 * item out again, reports each fetch to the callback, and rejects items it never made.
 */
using System.Collections.Generic;
using Belbenix.DataStructures.Pool;
using Xunit;

namespace GameTests.Core
{
    public class PoolTests
    {
        private class Item
        {
        }

        [Fact]
        public void AReturnedItemIsHandedOutAgainAndOnlyItemsOfThePoolComeBack()
        {
            int made = 0;
            var fetched = new List<Item>();
            // The factory counts creations in made, and fetched.Add records every item handed out,
            // in order.
            var pool = new TrackingPool<Item>(() => { made++; return new Item(); }, 1, null, fetched.Add);

            Item first = pool.Fetch();
            Item second = pool.Fetch();
            Assert.Equal(2, made);
            pool.Release(first);
            // The released first item comes back, and made staying at 2 shows the factory was not
            // called.
            Assert.Same(first, pool.Fetch());
            Assert.Equal(2, made);
            Assert.Equal(new[] { first, second, first }, fetched);

            // A new Item never came from this pool, so releasing it throws ArgumentException.
            Assert.Throws<System.ArgumentException>(() => pool.Release(new Item()));
        }
    }
}

/*
 * Adds a set of the objects currently lent out, so that only objects this pool handed out can be
 * returned.
 */
using System.Collections.Generic;
using System;

namespace Belbenix.DataStructures.Pool
{
    public class TrackingPool<ObjectType> : SimplePool<ObjectType> where ObjectType : class
    {
        private HashSet<ObjectType> _activeItems;

        /// <summary>
        /// Exposes the live set itself, so callers see changes as they happen and can also alter
        /// it.
        /// </summary>
        public HashSet<ObjectType> ActiveItems { get { return _activeItems; } }

        public TrackingPool(Func<ObjectType> factoryFunction, int initialCapacity, Action<ObjectType> releaseHandler = null, Action<ObjectType> fetchHandler = null)
                    : base(factoryFunction, initialCapacity, releaseHandler, fetchHandler)
        {
            Init();
        }

        protected TrackingPool() { Init(); }

        private void Init()
        {
            _activeItems = new HashSet<ObjectType>();
        }

        public override ObjectType Fetch()
        {
            ObjectType item = base.Fetch();
            // The object is added only after SimplePool has already run OnFetch on it.
            _activeItems.Add(item);

            return item;
        }

        public override void Release(ObjectType itemToStore)
        {
            // Releasing an object twice also throws, because the first release removes it from the
            // set.
            if (!_activeItems.Contains(itemToStore))
            {
                throw new ArgumentException("Returned object not created by pool");
            }

            _activeItems.Remove(itemToStore);

            base.Release(itemToStore);
        }
    }
}

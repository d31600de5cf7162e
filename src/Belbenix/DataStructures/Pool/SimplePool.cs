/*
 * Wraps the base pool's fetch and release so that an optional handler runs on each object after it
 * is taken out and after it is put back.
 */
using System;

namespace Belbenix.DataStructures.Pool
{
    public class SimplePool<ObjectType> : BasePool<ObjectType> where ObjectType : class
    {
        public event Action<ObjectType> OnRelease;
        public event Action<ObjectType> OnFetch;

        public SimplePool(Func<ObjectType> factoryFunction, int initialCapacity, Action<ObjectType> releaseHandler = null, Action<ObjectType> fetchHandler = null)
                : base(factoryFunction, initialCapacity)
        {
            OnRelease = releaseHandler;
            OnFetch = fetchHandler;
        }

        /// <summary>
        /// Parameterless constructor for subclasses; it sets no handlers.
        /// </summary>
        protected SimplePool() { }

        public override ObjectType Fetch()
        {
            ObjectType toRet = base.Fetch();

            if (OnFetch != null)
            {
                OnFetch(toRet);
            }

            return toRet;
        }

        public override void Release(ObjectType itemToStore)
        {
            base.Release(itemToStore);

            if (OnRelease != null)
            {
                OnRelease(itemToStore);
            }
        }
    }
}

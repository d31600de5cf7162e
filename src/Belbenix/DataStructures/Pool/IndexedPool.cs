/*
 * Lets callers borrow pooled objects by an integer slot. Each active slot holds one object:
 * fetching an occupied slot returns the same object, and releasing a slot returns its object to
 * the pool. Optional handlers run when an object is handed to a new slot and when a slot is
 * released.
 */
using System.Collections.Generic;
using System;

namespace Belbenix.DataStructures.Pool
{
    public class IndexedPool<ObjectType> : BasePool<ObjectType> where ObjectType : class
    {
        public event Action<ObjectType, int> OnRelease;
        public event Action<ObjectType, int> OnFetch;

        private Dictionary<int, object> activeObjects = new Dictionary<int, object>();
        public ICollection<object> ActiveObjects
        {
            get { return activeObjects.Values; }
        }

        public IndexedPool(Func<ObjectType> factoryFunction, int initialCapacity, Action<ObjectType, int> releaseHandler = null, Action<ObjectType, int> fetchHandler = null)
                : base(factoryFunction, initialCapacity)
        {
            OnRelease = releaseHandler;
            OnFetch = fetchHandler;

            if (releaseHandler != null)
            {
                // Items that ProcessPoolItems yields are passed to the release handler with index
                // -1, since no slot holds them.
                ProcessPoolItems(x => releaseHandler(x, -1), int.MaxValue);
            }
        }

        public ObjectType Fetch(int index, bool shouldActivate = false)
        {
            object item;

            // A new slot always triggers OnFetch; a slot that is already held triggers it only
            // when the caller passes shouldActivate.
            if (!activeObjects.TryGetValue(index, out item))
            {
                item = Fetch();
                shouldActivate = true;
                activeObjects.Add(index, item);
            }

            if (shouldActivate && OnFetch != null)
            {
                OnFetch(item as ObjectType, index);
            }

            return item as ObjectType;
        }

        public void Release(int index)
        {
            object item;

            if (activeObjects.TryGetValue(index, out item))
            {
                Release(item as ObjectType);

                if (OnRelease != null)
                {
                    OnRelease(item as ObjectType, index);
                }

                activeObjects.Remove(index);
            }
        }

        public bool IsActive(int index)
        {
            return activeObjects.ContainsKey(index);
        }
    }
}

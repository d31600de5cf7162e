/*
 * The pools' base: objects put back with Release are handed out again by Fetch, the last one returned
 * first; when none is left, the factory function makes a new one. The pool starts with initialCapacity
 * objects made in advance.
 */
using System;
using System.Collections.Generic;

namespace Belbenix.DataStructures.Pool
{
    public class BasePool<ObjectType> where ObjectType : class
    {
        private readonly Stack<ObjectType> _items = new Stack<ObjectType>();
        private readonly Func<ObjectType> _factoryFunction;

        protected BasePool() { }

        public BasePool(Func<ObjectType> factoryFunction, int initialCapacity)
        {
            _factoryFunction = factoryFunction;
            for (int i = 0; i < initialCapacity; i++)
            {
                _items.Push(factoryFunction());
            }
        }

        public virtual ObjectType Fetch()
        {
            return _items.Count > 0 ? _items.Pop() : _factoryFunction();
        }

        public virtual void Release(ObjectType item)
        {
            _items.Push(item);
        }

        /// <summary>
        /// Applies action to at most maxCount of the objects waiting in the pool.
        /// </summary>
        protected void ProcessPoolItems(Action<ObjectType> action, int maxCount)
        {
            int count = 0;
            foreach (ObjectType item in _items)
            {
                if (count++ >= maxCount)
                {
                    break;
                }
                action(item);
            }
        }
    }
}

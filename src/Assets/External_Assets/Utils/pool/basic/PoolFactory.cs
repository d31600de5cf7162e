using System.Collections.Generic;

namespace Assets.External_Assets.Utils.pool.basic
{
    /// <summary>
    /// A pool of items made on demand: it starts with initialSize items and makes growBy more whenever it runs out.
    /// An item set back to the pool is cleaned and is the next one handed out.
    /// </summary>
    public class PoolFactory<T> where T : PoolableItem, new()
    {
        private readonly Stack<T> m_Pool = new Stack<T>();
        private readonly int m_GrowBy;

        public PoolFactory(int initialSize, int growBy)
        {
            m_GrowBy = growBy;
            Grow(initialSize);
        }

        public T GetInstance()
        {
            if (m_Pool.Count == 0)
            {
                Grow(m_GrowBy);
            }
            return m_Pool.Pop();
        }

        public void SetToPool(T item)
        {
            item.Clean();
            m_Pool.Push(item);
        }

        private void Grow(int count)
        {
            for (int i = 0; i < count; i++)
            {
                m_Pool.Push(new T());
            }
        }
    }
}

namespace Assets.External_Assets.Utils.pool.basic
{
    /// <summary>
    /// An object that a PoolFactory hands out again: Clean resets it when it goes back to the pool.
    /// </summary>
    public abstract class PoolableItem
    {
        public abstract void Clean();
    }
}

namespace Assets.Scripts.Core.Unlockables
{
    /// <summary>
    /// Object that has the a state if is unlocked or not.
    /// </summary>
    public interface IUnlockable
    {
        /// <summary>
        /// Check if the unlockable object was already unlocked.
        /// </summary>        
        bool Unlocked { get; }

        /// <summary>
        /// Returns the ratio (0.0 - 1.0), how many percentage of required items are complete (predicted as).
        /// </summary>
        float GetUnlockedRatio();

        /// <summary>
        /// Check if the object is unlocked.
        /// </summary>
        /// <param name="deepCheck">Usually set this to false. Only useful if you want to check everything 
        /// and know the consequences. Unlock state is usually cached so further calls of this function are faster.</param>
        /// <returns></returns>
        bool CheckUnlocked(bool deepCheck = false);
    }
}

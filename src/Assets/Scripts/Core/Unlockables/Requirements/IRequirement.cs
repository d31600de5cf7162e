namespace Assets.Scripts.Core.Unlockables.Requirements
{
    /// <summary>
    /// Interface for requirements.
    /// </summary>
    public interface IRequirement : IUnlockable
    {        
        /// <summary>
        /// Returns a new instance of this requirement that has the same functionality (not exactly a copy).
        /// </summary>
        /// <returns></returns>
        IRequirement GetCopy();
    }
}

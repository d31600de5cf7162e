/*
 * Unlockable requirement that can produce a copy of itself as another IRequirement.
 */
namespace DorlaVia.Unlockables.Requirements
{
    public interface IRequirement : IUnlockable {
        IRequirement GetCopy();
    }
}

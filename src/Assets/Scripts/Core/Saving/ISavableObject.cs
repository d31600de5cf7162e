/*
 * An object that can save itself, with Save returning a bool result.
 */
namespace Assets.Scripts.Core.Saving
{
    public interface ISavableObject
    {
        bool Save();
    }
}

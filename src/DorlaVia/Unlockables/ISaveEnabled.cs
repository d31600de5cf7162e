/*
 * Contract for state that is saved to and loaded from an untyped object under a SaveID; both calls
 * return a bool.
 */
namespace DorlaVia.Unlockables
{
    public interface ISaveEnabled
    {
        string SaveID { get; }
        bool SaveToObject(object obj);

        bool LoadFromObject(object obj);
    }
}

using Assets.Scripts.Objects.Chests;

namespace Assets.Scripts.Data
{
    // The chest slots (ChestManager fills them from the backend).
    public static partial class GlobalData
    {
        public static TruhlaSO TruhlyData { get { return Storage<TruhlaSO>("trdt", "truhly").Data; } }
    }
}

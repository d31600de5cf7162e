/*
 * A value type pairing a chest's primary and secondary IDs; Default builds the pair with both
 * parts set to Undefined.
 */
namespace Assets.Scripts.Objects.Chests
{
    public struct ChestFullID
    {
        public ChestID ChestID;
        public ChestSecondaryID SecondaryID;

        public ChestFullID(ChestID chestID, 
                            ChestSecondaryID secondaryID)
        {
            ChestID = chestID;
            SecondaryID = secondaryID;
        }

        public static ChestFullID Default()
        {
            return new ChestFullID(Assets.Scripts.Objects.Chests.ChestID.Undefined,
                ChestSecondaryID.Undefined);
        }
    }
}

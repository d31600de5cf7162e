/*
 * Chest slots 1 to 4; Undefined is zero, the default of an unset field.
 */
namespace Assets.Scripts.Playfab.Data
{
    public enum ChestSlotID
    {
        Undefined = 0,
        Slot1 = 1,
        Slot2 = 2,
        Slot3 = 3,
        Slot4 = 4
    }
}

/*
 * Converts the chest, secondary and slot enums to and from strings. Undefined is written as
 * "UNDEF", and every other value is written with the enum's own ToString. Parsing uses Enum.Parse,
 * which is case-sensitive, and maps null, unknown names and out-of-range numbers to Undefined
 * instead of throwing. As a result, "UNDEF" comes back as Undefined only through that fallback,
 * when no member carries that name.
 */
using System;
using Assets.Scripts.Playfab.Data;

namespace Assets.Scripts.Objects.Chests
{
    public class ChestIDUtils
    {
        public static string Undefined = "UNDEF";

        public static string ChestIDToString(ChestID chestID)
        {
            if (chestID == ChestID.Undefined)
            {
                return Undefined;
            }
            // A value with no named member is written as its number, e.g. "7".
            return chestID.ToString();
        }

        public static string ChestSecondaryIDToString(ChestSecondaryID chestSecondaryID)
        {
            if (chestSecondaryID == ChestSecondaryID.Undefined)
            {
                return Undefined;
            }
            return chestSecondaryID.ToString();
        }

        public static ChestID ChestStringToID(string chest)
        {
            try
            {
                // Enum.Parse also accepts numeric strings and comma-separated names, so "7"
                // returns value 7 even if no member has it.
                return (ChestID)Enum.Parse(typeof(ChestID), chest);
            }
            catch (ArgumentNullException)
            {
                return ChestID.Undefined;
            }
            catch (ArgumentException)
            {
                return ChestID.Undefined;
            }
            catch (OverflowException)
            {
                return ChestID.Undefined;
            }
        }

        public static ChestSecondaryID ChestSecondaryStringToID(string chestSecondary)
        {
            try
            {
                return (ChestSecondaryID)Enum.Parse(typeof(ChestSecondaryID), chestSecondary);
            }
            catch (ArgumentNullException)
            {
                return ChestSecondaryID.Undefined;
            }
            catch (ArgumentException)
            {
                return ChestSecondaryID.Undefined;
            }
            catch (OverflowException)
            {
                return ChestSecondaryID.Undefined;
            }
        }

        public static ChestSlotID ChestSlotStringToID(string chest)
        {
            try
            {
                return (ChestSlotID)Enum.Parse(typeof(ChestSlotID), chest);
            }
            catch (ArgumentNullException)
            {
                return ChestSlotID.Undefined;
            }
            catch (ArgumentException)
            {
                return ChestSlotID.Undefined;
            }
            catch (OverflowException)
            {
                return ChestSlotID.Undefined;
            }
        }
    }
}

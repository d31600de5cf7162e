/*
 * Maps each season enum value to its string ID, and a string back to its index, by position in one
 * array.
 */
using System;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs
{
    public class SeasonIDs
    {
        //---- FIELDS ----
        #region ID Defines

        public enum ID
        {
            Custom,
            Season1,
            Season2,
            Season3,
            Season4,
            Season5,
            Season6,
            Season7,
            Season8,
            Season9,
            Season10
        }

        #endregion
        /// <summary>
        /// The array is indexed by the enum's integer value, so its order must follow ID; Custom,
        /// at 0, has no string.
        /// </summary>
        private static readonly string[] SeasonStrings =
        {
            null,
            "_ssn1",
            "_ssn2",
            "_ssn3",
            "_ssn4",
            "_ssn5",
            "_ssn6",
            "_ssn7",
            "_ssn8",
            "_ssn9",
            "_ssn10"
        };

        //---- FUNCTIONS ----
        public static string ToString(ID seasonID)
        {
            var index = (int) seasonID;
            // Any value past the end of the array gives null instead of throwing.
            return index >= SeasonStrings.Length ? null : SeasonStrings[index];
        }

        public static int getIndex(string seasonString)
        {
            // An unknown string gives -1, and a null string gives 0, because Array.IndexOf finds
            // the null entry in Custom's slot.
            return Array.IndexOf(SeasonStrings, seasonString);
        }
    }
}

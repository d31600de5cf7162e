/*
 * Static helpers around BuildingID. They convert between the enum and string IDs through an array
 * indexed by the enum's numeric value. They read and raise per-building levels stored in
 * GlobalData.BuildingsData, and every level raise is followed by a save through BuildingsDS.
 * Reward lookup pairs each building with a currency and takes the amount from
 * BuildingUpgradeConstant. The level, increment and reward switches cover eight buildings and
 * throw for any other value, Undefined included. The two counters summarize progress across all
 * buildings.
 */
using System;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data;
using Assets.Scripts.Screens.StadiumScreen;

namespace Assets.Scripts.Objects.Buldings
{
    public class BuildingUtils
    {
        /// <summary>
        /// These fields are static and writable, but BuildingIDStrings copies their values during
        /// type initialization, so reassigning one later does not change the conversions.
        /// </summary>
        public static string Stadium = "Stadium";
        public static string Hospital = "Hospital";
        public static string Marketplace = "Marketplace";
        public static string Academy = "Academy";
        public static string Factory = "Factory";
        public static string Hotel = "Hotel";
        public static string Brickyard = "Brickyard";
        public static string Cinema = "Cinema";

        public static string Undefined = "UNDEF";

        /// <summary>
        /// The position in this array is treated as the enum's numeric value, so Stadium must be 0,
        /// Hospital 1, and so on.
        /// </summary>
        static readonly string[] BuildingIDStrings =
        {
            Stadium,
            Hospital,
            Marketplace,
            Academy,
            Factory,
            Hotel,
            Brickyard,
            Cinema,
            Undefined
        };


        public static string ToStringID(BuildingID buildingEnumID)
        {
            int buildingInt = (int)buildingEnumID;
            // Values at or past the array length return null; e.g. 9 gives null with nine entries.
            return buildingInt < BuildingIDStrings.Length ? BuildingIDStrings[buildingInt] : null;
        }

        public static BuildingID ToEnum(string buildingStringID)
        {
            // The match is exact and case-sensitive; e.g. "Hotel" gives index 5, while "hotel" or
            // null gives -1 and maps to Undefined.
            var buildingEnumValue = Array.IndexOf(BuildingIDStrings, buildingStringID);
            return buildingEnumValue >= 0 ? (BuildingID)buildingEnumValue : BuildingID.Undefined;
        }

        public static int GetBuildingLevel(BuildingID id)
        {
            // Undefined or any unlisted value falls to the default and throws.
            switch (id)
            {
                case BuildingID.Stadium:
                    return GlobalData.BuildingsData.StadiumLevel;
                case BuildingID.Hospital:
                    return GlobalData.BuildingsData.HospitalLevel;
                case BuildingID.Marketplace:
                    return GlobalData.BuildingsData.MarketplaceLevel;
                case BuildingID.Academy:
                    return GlobalData.BuildingsData.AcademyLevel;
                case BuildingID.Factory:
                    return GlobalData.BuildingsData.FactoryLevel;
                case BuildingID.Hotel:
                    return GlobalData.BuildingsData.HotelLevel;
                case BuildingID.Brickyard:
                    return GlobalData.BuildingsData.BrickyardLevel;
                case BuildingID.Cinema:
                    return GlobalData.BuildingsData.CinemaLevel;
                default:
                    throw new ArgumentOutOfRangeException("id");
            }
        }

        public static void IncreaseBuildingLevel(BuildingID id)
        {
            switch (id)
            {
                case BuildingID.Stadium:
                    GlobalData.BuildingsData.StadiumLevel++;
                    break;
                case BuildingID.Hospital:
                    GlobalData.BuildingsData.HospitalLevel++;
                    break;
                case BuildingID.Marketplace:
                    GlobalData.BuildingsData.MarketplaceLevel++;
                    break;
                case BuildingID.Academy:
                    GlobalData.BuildingsData.AcademyLevel++;
                    break;
                case BuildingID.Factory:
                    GlobalData.BuildingsData.FactoryLevel++;
                    break;
                case BuildingID.Hotel:
                    GlobalData.BuildingsData.HotelLevel++;
                    break;
                case BuildingID.Brickyard:
                    GlobalData.BuildingsData.BrickyardLevel++;
                    break;
                case BuildingID.Cinema:
                    GlobalData.BuildingsData.CinemaLevel++;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("id");
            }

            // Saves after every increment. An invalid id throws before anything is changed or
            // saved.
            GlobalData.BuildingsDS.Save();
        }

        public static CurrencyAmount GetDailyReward(BuildingID id, int level)
        {
            switch (id)
            {
                case BuildingID.Stadium:
                    // Hospital pays Shields, Hotel pays Diamonds, Brickyard pays Brick, and the
                    // other five buildings pay Coins; the amount always comes from
                    // GetDailyRevenue.
                    return new CurrencyAmount(CurrencyID.Coins, BuildingUpgradeConstant.GetDailyRevenue(id, level));
                case BuildingID.Hospital:
                    return new CurrencyAmount(CurrencyID.Shields, BuildingUpgradeConstant.GetDailyRevenue(id, level));
                case BuildingID.Marketplace:
                    return new CurrencyAmount(CurrencyID.Coins, BuildingUpgradeConstant.GetDailyRevenue(id, level));
                case BuildingID.Academy:
                    return new CurrencyAmount(CurrencyID.Coins, BuildingUpgradeConstant.GetDailyRevenue(id, level));
                case BuildingID.Factory:
                    return new CurrencyAmount(CurrencyID.Coins, BuildingUpgradeConstant.GetDailyRevenue(id, level));
                case BuildingID.Hotel:
                    return new CurrencyAmount(CurrencyID.Diamonds, BuildingUpgradeConstant.GetDailyRevenue(id, level));
                case BuildingID.Brickyard:
                    return new CurrencyAmount(CurrencyID.Brick, BuildingUpgradeConstant.GetDailyRevenue(id, level));
                case BuildingID.Cinema:
                    return new CurrencyAmount(CurrencyID.Coins, BuildingUpgradeConstant.GetDailyRevenue(id, level));
                default:
                    throw new ArgumentOutOfRangeException("id");
            }
        }

        public static int NumberOfBuildingsBuilt()
        {
            // Starts at 1, so the Stadium is counted as built without its level being checked.
            var result = 1;
            result += GlobalData.BuildingsData.HospitalLevel > 0 ? 1 : 0;
            result += GlobalData.BuildingsData.MarketplaceLevel > 0 ? 1 : 0;
            result += GlobalData.BuildingsData.AcademyLevel > 0 ? 1 : 0;
            result += GlobalData.BuildingsData.FactoryLevel > 0 ? 1 : 0;
            result += GlobalData.BuildingsData.HotelLevel > 0 ? 1 : 0;
            result += GlobalData.BuildingsData.BrickyardLevel > 0 ? 1 : 0;
            result += GlobalData.BuildingsData.CinemaLevel > 0 ? 1 : 0;
            return result;
        }

        public static int NumberOfBuildingUpgrades()
        {
            var result = 0;
            // Stadium levels above 1 count as upgrades, while other buildings count every level.
            // Example: Stadium 3 and Hospital 2 give 2 + 2 = 4.
            result += GlobalData.BuildingsData.StadiumLevel > 1 ? GlobalData.BuildingsData.StadiumLevel - 1 : 0;
            result += GlobalData.BuildingsData.HospitalLevel > 0 ? GlobalData.BuildingsData.HospitalLevel : 0;
            result += GlobalData.BuildingsData.MarketplaceLevel > 0 ? GlobalData.BuildingsData.MarketplaceLevel : 0;
            result += GlobalData.BuildingsData.AcademyLevel > 0 ? GlobalData.BuildingsData.AcademyLevel : 0;
            result += GlobalData.BuildingsData.FactoryLevel > 0 ? GlobalData.BuildingsData.FactoryLevel : 0;
            result += GlobalData.BuildingsData.HotelLevel > 0 ? GlobalData.BuildingsData.HotelLevel : 0;
            result += GlobalData.BuildingsData.BrickyardLevel > 0 ? GlobalData.BuildingsData.BrickyardLevel : 0;
            result += GlobalData.BuildingsData.CinemaLevel > 0 ? GlobalData.BuildingsData.CinemaLevel : 0;
            return result;
        }
    }
}

/*
 * Computes the coin cost, brick cost, build time and daily revenue of upgrading a building to a
 * given level, using per-building tuning values kept in public static fields. Each public getter
 * works in two steps. First a setter copies the chosen building's values into shared private
 * statics, then a compute method reads those statics. Every getter overwrites that shared state
 * before computing, so the setter must run first or the result belongs to whichever building was
 * selected last. Costs grow as a running sum of level multiples, while time and revenue grow
 * linearly with level.
 */
using DorlaVia.Utils;
using UnityEngine;


namespace Assets.Scripts.Screens.StadiumScreen
{

    public class BuildingUpgradeConstant
    {

        // Base variables for upgrades
        public static int BaseStadiumRevenue = 500;
        /// <summary>
        /// Revenue per level: ComputeDailyRevenue multiplies this by the level, after
        /// SetBaseRevenue may scale it by the coins multiplier.
        /// </summary>
        public static int BaseCinemaRevenue = 250;
        public static int BaseHospitalRevenue = 1;
        public static int BaseBrickyardRevenue = 4;
        public static int BaseMarketplaceRevenue = 500;
        public static int BaseAcademyRevenue = 250;
        public static int BaseFactoryRevenue = 250;
        public static int BaseHotelRevenue = 1;

        /// <summary>
        /// Coin cost of the first level step. ComputePrice adds this times each level from 1 up to
        /// the target, so level 3 of a 500 base costs 500+1000+1500 = 3000.
        /// </summary>
        public static int BaseStadiumPrice = 500;
        public static int BaseCinemaPrice = 500;
        public static int BaseHospitalPrice = 500;
        public static int BaseBrickyardPrice = 500;
        public static int BaseMarketplacePrice = 500;
        public static int BaseAcademyPrice = 500;
        public static int BaseFactoryPrice = 500;
        public static int BaseHotelPrice = 500;

        /// <summary>
        /// With a base of 1, level n costs 1+2+…+n bricks, for example 10 bricks at level 4.
        /// </summary>
        public static int BaseStadiumBrickPrice = 1;
        public static int BaseCinemaBrickPrice = 1;
        public static int BaseHospitalBrickPrice = 1;
        public static int BaseBrickyardBrickPrice = 1;
        public static int BaseMarketplaceBrickPrice = 1;
        public static int BaseAcademyBrickPrice = 1;
        public static int BaseFactoryBrickPrice = 1;
        public static int BaseHotelBrickPrice = 1;

        /// <summary>
        /// Seconds per level, as the 15-minute comments show. ComputeTime multiplies this by the
        /// level and by the time multiplier.
        /// </summary>
        public static int BaseStadiumTime = 900; // 15 minutes
        public static int BaseCinemaTime = 900; // 15 minutes
        public static int BaseHospitalTime = 900; // 15 minutes
        public static int BaseBrickyardTime = 900; // 15 minutes
        public static int BaseMarketplaceTime = 900; // 15 minutes
        public static int BaseAcademyTime = 900; // 15 minutes
        public static int BaseFactoryTime = 900; // 15 minutes
        public static int BaseHotelTime = 900; // 15 minutes

        /// <summary>
        /// Caps the level clamped in ComputeTime and the summing loop in ComputePrice. Revenue
        /// never reads it.
        /// </summary>
        public static int MaxStadiumLevel = 50;
        public static int MaxCinemaLevel = 30;
        public static int MaxHospitalLevel = 30;
        public static int MaxBrickyardLevel = 50;
        public static int MaxMarketplaceLevel = 30;
        public static int MaxAcademyLevel = 30;
        public static int MaxFactoryLevel = 30;
        public static int MaxHotelLevel = 30;

        /// <summary>
        /// Applied to every level above 1. ComputeTime replaces it with 1 at level 1.
        /// </summary>
        public static int StadiumTimeMultiplier = 2;
        public static int CinemaTimeMultiplier = 2;
        public static int HospitalTimeMultiplier = 2;
        public static int BrickyardTimeMultiplier = 2;
        public static int MarketplaceTimeMultiplier = 2;
        public static int AcademyTimeMultiplier = 2;
        public static int FactoryTimeMultiplier = 2;
        public static int HotelTimeMultiplier = 2;

        // Important variables, reassigned on every compute
        private static int _maxLevel;
        /// <summary>
        /// Holds a coin, brick, time or revenue base, depending on which setter ran last.
        /// </summary>
        private static int _usedBaseVal;
        /// <summary>
        /// Only time calls update this field, which is fine because only ComputeTime reads it.
        /// </summary>
        private static int _usedTimeMultiplier;

        /// <summary>
        /// Tells SetImportantVars which of the three passed base values to keep.
        /// </summary>
        private enum PriceMode
        {
            CoinPrice,
            BrickPrice,
            TimePrice
        }

        /// <summary>
        /// Stadium at level 3 gives 3 × 900 × 2 = 5400 seconds, but at level 1 it gives 1 × 900 × 1
        /// = 900.
        /// </summary>
        public static int GetUpgradeTime(BuildingID buildingID, int newLevel)
        {
            SetBasePrice(buildingID, BuildingUpgradeConstant.PriceMode.TimePrice);
            return BuildingUpgradeConstant.ComputeTime(newLevel);
        }

        /// <summary>
        /// Uses the coin base, so Stadium level 2 costs 500 + 1000 = 1500 coins.
        /// </summary>
        public static int GetUpgradePrice(BuildingID buildingID, int newLevel)
        {
            SetBasePrice(buildingID, BuildingUpgradeConstant.PriceMode.CoinPrice);
            return BuildingUpgradeConstant.ComputePrice(newLevel);
        }

        /// <summary>
        /// Same summing as the coin price, with only the brick base swapped in.
        /// </summary>
        public static int GetBrickPrice(BuildingID buildingID, int newLevel)
        {
            SetBasePrice(buildingID, BuildingUpgradeConstant.PriceMode.BrickPrice);
            return BuildingUpgradeConstant.ComputePrice(newLevel);
        }

        /// <summary>
        /// Does not set _maxLevel, so revenue keeps growing past the building's max level.
        /// </summary>
        public static int GetDailyRevenue(BuildingID buildingID, int newLevel)
        {
            BuildingUpgradeConstant.SetBaseRevenue(buildingID);
            return BuildingUpgradeConstant.ComputeDailyRevenue(newLevel);
        }

        /// <summary>
        /// An unlisted building falls back to Stadium values.
        /// </summary>
        private static void SetBasePrice(BuildingID buildingID, BuildingUpgradeConstant.PriceMode mode)
        {
            switch (buildingID)
            {
                case BuildingID.Stadium:
                    SetImportantVars(mode, BaseStadiumPrice, BaseStadiumBrickPrice, BaseStadiumTime, MaxStadiumLevel, StadiumTimeMultiplier);
                    break;
                case BuildingID.Cinema:
                    SetImportantVars(mode, BaseCinemaPrice, BaseCinemaBrickPrice, BaseCinemaTime, MaxCinemaLevel, CinemaTimeMultiplier);
                    break;
                case BuildingID.Hospital:
                    SetImportantVars(mode, BaseHospitalPrice, BaseHospitalBrickPrice, BaseHospitalTime, MaxHospitalLevel, HospitalTimeMultiplier);
                    break;
                case BuildingID.Hotel:
                    SetImportantVars(mode, BaseHotelPrice, BaseHotelBrickPrice, BaseHotelTime, MaxHotelLevel, HotelTimeMultiplier);
                    break;
                case BuildingID.Factory:
                    SetImportantVars(mode, BaseFactoryPrice, BaseFactoryBrickPrice, BaseFactoryTime, MaxFactoryLevel, FactoryTimeMultiplier);
                    break;
                case BuildingID.Academy:
                    SetImportantVars(mode, BaseAcademyPrice, BaseAcademyBrickPrice, BaseAcademyTime, MaxAcademyLevel, AcademyTimeMultiplier);
                    break;
                case BuildingID.Brickyard:
                    SetImportantVars(mode, BaseBrickyardPrice, BaseBrickyardBrickPrice, BaseBrickyardTime, MaxBrickyardLevel, BrickyardTimeMultiplier);
                    break;
                case BuildingID.Marketplace:
                    SetImportantVars(mode, BaseMarketplacePrice, BaseMarketplaceBrickPrice, BaseMarketplaceTime, MaxMarketplaceLevel, MarketplaceTimeMultiplier);
                    break;
                default:
                    SetImportantVars(mode, BaseStadiumPrice, BaseStadiumBrickPrice, BaseStadiumTime, MaxStadiumLevel, StadiumTimeMultiplier);
                    break;
            }
        }

        private static void SetImportantVars(BuildingUpgradeConstant.PriceMode mode, int basePrice, int baseBrickPrice, int baseTime, int maxLevel, int timeMultiplier)
        {
            // Picks the coin base for CoinPrice, the brick base for BrickPrice, and otherwise the
            // time base.
            _usedBaseVal = mode == BuildingUpgradeConstant.PriceMode.CoinPrice ? basePrice : mode == BuildingUpgradeConstant.PriceMode.BrickPrice ? baseBrickPrice : baseTime;
            _maxLevel = maxLevel;
            // Coin and brick calls stop here, leaving the previous multiplier untouched.
            if (mode != BuildingUpgradeConstant.PriceMode.TimePrice)
                return;
            _usedTimeMultiplier = timeMultiplier;
        }

        private static void SetBaseRevenue(BuildingID buildingID)
        {
            switch (buildingID)
            {
                case BuildingID.Stadium:
                    _usedBaseVal = BaseStadiumRevenue;
                    // Scaling happens only when the multiplier exceeds 1. For example, a Cinema
                    // base of 250 with multiplier 3 becomes 750, so level 4 earns 3000.
                    if (Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier <= 1)
                        break;
                    _usedBaseVal *= Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier;
                    break;
                // Hospital, Hotel and Brickyard revenue is never scaled by the coins multiplier.
                case BuildingID.Hospital:
                    _usedBaseVal = BaseHospitalRevenue;
                    break;
                case BuildingID.Marketplace:
                    _usedBaseVal = BaseMarketplaceRevenue;
                    if (Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier <= 1)
                        break;
                    _usedBaseVal *= Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier;
                    break;
                case BuildingID.Academy:
                    _usedBaseVal = BaseAcademyRevenue;
                    if (Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier <= 1)
                        break;
                    _usedBaseVal *= Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier;
                    break;
                case BuildingID.Factory:
                    _usedBaseVal = BaseFactoryRevenue;
                    if (Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier <= 1)
                        break;
                    _usedBaseVal *= Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier;
                    break;
                case BuildingID.Hotel:
                    _usedBaseVal = BaseHotelRevenue;
                    break;
                case BuildingID.Brickyard:
                    _usedBaseVal = BaseBrickyardRevenue;
                    break;
                case BuildingID.Cinema:
                    _usedBaseVal = BaseCinemaRevenue;
                    if (Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier <= 1)
                        break;
                    _usedBaseVal *= Assets.Scripts.Data.GlobalData.ApplicationData.CoinsMultiplier;
                    break;
                // The fallback uses the Stadium base but, unlike the Stadium case, skips the
                // multiplier.
                default:
                    _usedBaseVal = BaseStadiumRevenue;
                    break;
            }
        }

        private static int ComputePrice(int level)
        {
            int num1 = 0;
            // The loop bound comes from the max level alone, not from the requested level.
            int num2 = DorlaVia.Utils.MathHelper.Limit(_maxLevel, 1, _maxLevel);
            for (int index = 1; index <= num2; ++index)
            {
                num1 += _usedBaseVal * index;
                // Stops at the requested level. A level above the max sums every step up to the
                // max instead.
                if (level == index)
                    break;
            }
            return num1;
        }

        private static int ComputeTime(int level)
        {
            level = DorlaVia.Utils.MathHelper.Limit(level, 1, _maxLevel);
            // This overwrites the shared multiplier, so the next time query must go through
            // SetImportantVars to restore it.
            if (level == 1)
                _usedTimeMultiplier = 1;
            return level * _usedBaseVal * _usedTimeMultiplier;
        }

        private static int ComputeDailyRevenue(int level)
        {
            // Linear in level with no clamping, for example level 5 × 500 = 2500.
            return level * _usedBaseVal;
        }
    }
}

/*
 * Saves a level and a timer value for each of eight buildings, plus one flag for whether a build
 * is under way; WriteDefaults zeroes all of them.
 */
using System;
using Assets.Scripts.Core.Saving;

namespace Assets.Scripts.Data
{
    [Serializable]
    public class BuildingsSO : ASaveObject
    {
        public int StadiumLevel;
        public int HospitalLevel;
        public int MarketplaceLevel;
        public int AcademyLevel;
        public int FactoryLevel;
        public int HotelLevel;
        public int BrickyardLevel;
        public int CinemaLevel;

        public double StadiumTimer;
        public double HospitalTimer;
        public double MarketplaceTimer;
        public double AcademyTimer;
        public double FactoryTimer;
        public double HotelTimer;
        public double BrickyardTimer;
        public double CinemaTimer;

        public bool BuildingInProgress;

        public override void WriteDefaults()
        {
            // Chained assignments pass each value leftwards, so all four fields on a line end at
            // 0, and the double timers take that 0 as 0.0.
            StadiumLevel = HospitalLevel = MarketplaceLevel = AcademyLevel = 0;
            FactoryLevel = HotelLevel = BrickyardLevel = CinemaLevel = 0;
            StadiumTimer = HospitalTimer = MarketplaceTimer = AcademyTimer = 0;
            FactoryTimer = HotelTimer = BrickyardTimer = CinemaTimer = 0;
            BuildingInProgress = false;
        }
    }
}

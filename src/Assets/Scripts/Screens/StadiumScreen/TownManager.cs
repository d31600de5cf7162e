/*
 * A singleton holding the name and info terms for each of the eight buildings, one field per
 * building.
 */
using Assets.Scripts.Core;

namespace Assets.Scripts.Screens.StadiumScreen
{
    public class TownManager : Singleton<TownManager>
    {
        public Building StadiumBuilding;
        public Building HospitalBuilding;
        public Building MarketplaceBuilding;
        public Building AcademyBuilding;
        public Building FactoryBuilding;
        public Building HotelBuilding;
        public Building BrickyardBuilding;
        public Building CinemaBuilding;
    }
}

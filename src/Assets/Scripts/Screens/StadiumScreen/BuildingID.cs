/*
 * Identifies the eight town buildings, plus an Undefined value.
 */
namespace Assets.Scripts.Screens.StadiumScreen
{
    public enum BuildingID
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
    }
}

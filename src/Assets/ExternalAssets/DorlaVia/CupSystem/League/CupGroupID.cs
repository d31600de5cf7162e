/*
 * Labels the eight cup groups; Undefined is 0, so GroupA through GroupH take the values 1 to 8.
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem.League
{
    public enum CupGroupID : int
    { 
        Undefined = 0,
        GroupA,
        GroupB,
        GroupC,
        GroupD,
        GroupE,
        GroupF,
        GroupG,
        GroupH
    }
}

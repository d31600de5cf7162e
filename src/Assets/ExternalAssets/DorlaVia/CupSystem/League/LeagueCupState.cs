/*
 * States of a league cup, implicitly numbered from Uninitialized (0) to LeagueEnded (3).
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem.League
{
    public enum LeagueCupState
    {
        Uninitialized,
        TableStage, //group table stage

        SpiderStage,

        LeagueEnded
    }
}

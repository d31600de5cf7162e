/*
 * Declares a two-team knockout match record with scores, a played flag and lookups by team ID,
 * plus the position enum used to pick the winner or the looser from it.
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem.Spider
{
    /// <summary>
    /// Winner is 0 and Looser is 1; GetTeamAtPosition takes one of these to choose a side.
    /// </summary>
    public enum MatchTeamPosition : int
    {
        Winner = 0,
        Looser = 1
    }

    public interface ISpiderMatch
    {
        string Team1ID { get; }
        string Team2ID { get; }
        string MatchID { get; }
        int Team1Score { get; set; }
        int Team2Score { get; set; }
        string GetWinner();
        string GetLooser();
        string GetTeamAtPosition(MatchTeamPosition position);

        /// <summary>
        /// These members address a side by its team ID instead of by Team1 or Team2.
        /// </summary>
        int GetTeamScore(string teamID);
        bool SetTeamScore(string teamID, int score);
        string GetOpponent(string teamID);
        int GetOpponentScore(string teamID);
        bool SetOpponentScore(string teamID, int score);

        bool Played { get; set; }
    }


}

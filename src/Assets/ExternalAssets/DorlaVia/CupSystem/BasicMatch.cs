/*
 * Holds two team names and their two scores for one match. It defaults to empty names and zero
 * scores, and offers a score reset and a text form.
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem
{
    public class BasicMatch
    {
        public BasicMatch(string team1 = "", string team2 = "", int score1 = 0, int score2 = 0)
        {
            Team1 = team1;
            Team2 = team2;
            Score1 = score1;
            Score2 = score2;
        }

        public string Team1;
        public string Team2;
        public int Score1;
        public int Score2;

        // Methods

        public void ResetScore()
        {
            Score1 = 0;
            Score2 = 0;
        }

        public override string ToString()
        {
            // For example, teams "A" and "B" at 2 and 1 give "A vs B(2,1)", with no space before
            // the parenthesis.
            return Team1 + " vs " + Team2 + "(" + Score1 + "," + Score2 + ")";
        }
    }
}

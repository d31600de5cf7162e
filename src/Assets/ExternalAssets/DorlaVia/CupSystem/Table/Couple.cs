namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table
{
    public class Couple
    {
        /// <summary>
        /// Index of team A
        /// </summary>
        public int TeamA;

        /// <summary>
        /// Index of team B
        /// </summary>
        public int TeamB;

        /// <summary>
        /// Create new couple
        /// </summary>
        /// <param name="teamA">Index of team A</param>
        /// <param name="teamB">Index of team B</param>
        public Couple(int teamA = 0, int teamB = 0)
        {
            TeamA = teamA;
            TeamB = teamB;
        }
    }
}

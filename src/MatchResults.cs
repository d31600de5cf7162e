/*
 * Serializable match outcome holding six values copied as given by the constructor, which never
 * checks that PtsDiff or Won agree with the point fields.
 */
using System;
[Serializable]
public class MatchResults
{
    public int OrigOwnPts;
    public int OrigOppPts;
    public int PtsDiff;
    public int WinnerP;
    public int LoserP;
    public bool Won;

    public MatchResults(int origOwnPts, int origOppPts, int ptsDiff, bool won, int winnerP, int loserP)
    {
        OrigOwnPts = origOwnPts;
        OrigOppPts = origOppPts;
        this.PtsDiff = ptsDiff;
        this.Won = won;
        this.WinnerP = winnerP;
        this.LoserP = loserP;
    }
}

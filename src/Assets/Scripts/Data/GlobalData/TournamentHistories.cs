using System;
using Assets.Scripts.Playfab;

namespace Assets.Scripts.Data
{
    // The finished tournaments whose results the player has not seen yet.
    [Serializable]
    public class TournamentHistories
    {
        public PlayfabManager.TournamentHistory[] Histories;
    }
}

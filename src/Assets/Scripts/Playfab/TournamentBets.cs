using System;
using System.Collections.Generic;

namespace Assets.Scripts.Playfab
{
    // The tournament bets of the server's title data: entry i of each, tokens for a coin price.
    [Serializable]
    public class TournamentBets
    {
        public int[] Tokens;
        public int[] Prices;

        public KeyValuePair<int, int>[] ToPairs()
        {
            var pairs = new KeyValuePair<int, int>[Tokens.Length];
            for (int i = 0; i < pairs.Length; i++)
            {
                pairs[i] = new KeyValuePair<int, int>(Tokens[i], Prices[i]);
            }
            return pairs;
        }
    }
}

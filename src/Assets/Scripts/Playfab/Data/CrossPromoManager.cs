/*
 * Chooses which cross-promoted game to show next. Games are checked in list order, and a game is
 * skipped if its name is in ShowedGames or the global stats show it has reached the maximum show
 * count.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Data;

namespace Assets.Scripts.Playfab.Data
{
    [Serializable]
    public class CrossPromoManager
    {
        public List<CrossPromoRecord> Games;
        public List<string> ShowedGames;

        /// <summary>
        /// Returns the first eligible game, or null if there is none; Games and ShowedGames must be
        /// set, otherwise Count and Contains throw.
        /// </summary>
        public CrossPromoRecord GetActualCrossPromo()
        {
            for (int i = 0; i < Games.Count; i++)
            {
                var gameName = Games[i].Name;
                if(ShowedGames.Contains(gameName) || IsGameShowedEnough(gameName))
                    continue;
                return Games[i];
            }

            return null;
        }

        /// <summary>
        /// Only the first stats record with this name counts; a game with no record is never
        /// treated as shown enough.
        /// </summary>
        private bool IsGameShowedEnough(string gameName)
        {
            for (int i = 0; i < GlobalData.StatsData.NumOfShowedPromo.Count; i++)
            {
                var crossPromo = GlobalData.StatsData.NumOfShowedPromo[i];
                if (crossPromo.Name == gameName)
                {
                    if(crossPromo.NumOfShows >= GlobalData.StatsData.MAX_PROMO_SHOW)
                        return true;
                    return false;
                }
            }
            return false;
        }
    }

    [Serializable]
    public class CrossPromoRecord
    {
        public string Name;
        public string ThumbUrl;
        public string PicUrl;
        public string GPlayUrl;
    }

    [Serializable]
    public class CrossPromoInfo
    {
        public string Name;
        public int NumOfShows;

        public CrossPromoInfo(string name, int numOfShows)
        {
            Name = name;
            NumOfShows = numOfShows;
        }
    }
}

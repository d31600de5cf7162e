/*
 * Compares the star count stored for one season match with a count handed in by a caller and
 * overwrites the stored count when they differ. The two public methods may run in either order: a
 * check requested before any values arrive is remembered and runs as soon as SetMatchStarsForCheck
 * supplies them. Each stored set of values is used by one check only.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.Scripts.Playfab
{
    public static class MatchStarsChecker
    {
        #region Private Static Fields

        private static int m_matchIndex;

        private static int m_stars;
        /// <summary>
        /// True while stored values are waiting for a check.
        /// </summary>
        private static bool m_bSet;

        /// <summary>
        /// Records a check request made while no values were stored.
        /// </summary>
        private static bool m_bCheckOnceSet;

        private static string m_seasonID = null;

        #endregion

        #region Public Static Methods

        public static void SetMatchStarsForCheck(string seasonID, int matchIndex, int stars)
        {
            m_seasonID = seasonID;
            m_matchIndex = matchIndex;
            m_stars = stars;
            m_bSet = true;

            if (m_bCheckOnceSet)
            {
                // Cleared before the call, so the deferred request is served exactly once.
                m_bCheckOnceSet = false;

                CheckMatchStars();
            }
        }

        public static void CheckMatchStars()
        {
            if (!m_bSet)
            {
                m_bCheckOnceSet = true;

                return;
            }

            // Cleared before the lookups, so a failed season or match lookup still uses up the
            // stored values.
            m_bSet = false;

            ASeason season = SoccerCampaignsManager.Instance.GetSeason(m_seasonID);

            if (season == null)
            {
                Debug.LogErrorFormat("Invalid season ID: \"{0}\"", m_seasonID);

                return;
            }

            ASeasonMatch seasonMatch = season.GetSeasonMatch(m_matchIndex);

            if (seasonMatch == null)
            {
                Debug.LogErrorFormat("Invalid match index");

                return;
            }

            if (seasonMatch.GetNumberOfUnlockedStars() == m_stars)
            { }
            else
            {
                Debug.LogErrorFormat("Match stars check did not pass! Overwriting... Match at index {0} (indexed from 0) in season '{1}': local stars = {2}, remote stars = {3})", m_matchIndex, m_seasonID, seasonMatch.GetNumberOfUnlockedStars(), m_stars);


                // The supplied count replaces the local one.
                seasonMatch.SetNumberOfUnlockedStars(m_stars);
            }
        }

        #endregion
    }
}

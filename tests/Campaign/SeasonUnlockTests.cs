/*
 * Tests how SoccerCampaignsManager unlocks matches by season stars and picks the current match,
 * using seasons built in code rather than title data. Match builds a match that, when given a
 * positive count, requires that many stars collected in Season1. Season wraps matches under a
 * season ID. The test sets stars on two matches, then checks the season total, an unlock, and the
 * current match and its season index.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;
using Xunit;
using GameTests.View;

namespace GameTests.Campaign
{
    public class SeasonUnlockTests
    {
        public SeasonUnlockTests()
        {
            // A fresh engine per test keeps the manager singleton and saved progress from earlier
            // tests out.
            ViewHost.FreshEngine();
        }

        private static SoccerMatch Match(CampaignMatchIDs.ID id, int seasonStarsToUnlock)
        {
            var match = new SoccerMatch { UniqueID = new CampaignMatchPresetID() };
            match.UniqueID.PresetID = id;
            // A count of 0 or less leaves SeasonRequirement unset, so such a match has no star
            // gate.
            if (seasonStarsToUnlock > 0)
            {
                match.SeasonRequirement = new SeasonStarRequirement { Enabled = true, SeasonID = new SeasonPresetID(), StarsToUnlock = seasonStarsToUnlock };
                // Every requirement counts Season1's stars, including the one on Season2's match.
                match.SeasonRequirement.SeasonID.PresetID = SeasonIDs.ID.Season1;
            }
            return match;
        }

        private static SoccerSeason Season(SeasonIDs.ID id, params SoccerMatch[] matches)
        {
            // The params array is copied into a new list, so the season does not share the
            // caller's array.
            var season = new SoccerSeason { UniqueID = new SeasonPresetID(), Matches = new List<SoccerMatch>(matches) };
            season.UniqueID.PresetID = id;
            return season;
        }

        [Fact]
        public void MatchesUnlockAsTheFirstSeasonCollectsStarsAndTheCurrentMatchFollows()
        {
            // The seasons are assigned inside the scene build, before the manager starts.
            Host.LoadScene("Campaign", () =>
            {
                var manager = new GameObject("SoccerCampaignsManager").AddComponent<SoccerCampaignsManager>();
                manager.CampaignSeasons = new List<SoccerSeason>
                {
                    Season(SeasonIDs.ID.Season1, Match(CampaignMatchIDs.ID.CampMatch1, 0), Match(CampaignMatchIDs.ID.CampMatch2, 2), Match(CampaignMatchIDs.ID.CampMatch3, 5)),
                    Season(SeasonIDs.ID.Season2, Match(CampaignMatchIDs.ID.CampMatch4, 6))
                };
            });
            // One frame lets the manager start on the seasons given above.
            Host.Frame();
            var campaigns = SoccerCampaignsManager.Instance;

            // A match holds at most three stars: three on the first and five on the second leave the season at six.
            campaigns.GetSoccerSeasonMatch("_ssn1", "_cmat1").SetNumberOfUnlockedStars(3);
            // Five is asked for, but only three count: 3 + 3 = 6 for the season.
            campaigns.GetSoccerSeasonMatch("_ssn1", "_cmat2").SetNumberOfUnlockedStars(5);
            string seasonID;
            string matchID;
            campaigns.GetCurrentMatch(out seasonID, out matchID);

            Assert.Equal(6, campaigns.GetSeason("_ssn1").GetNumberOfUnlockedStars());
            // The third match needs 5 stars, and 6 are collected, so it is unlocked.
            Assert.False(campaigns.GetSoccerSeasonMatch("_ssn1", "_cmat3").IsLocked);
            // Season2's match needs 6 Season1 stars, which is exactly the total. It unlocks and
            // becomes the current match.
            Assert.Equal("_ssn2", seasonID);
            Assert.Equal("_cmat4", matchID);
            // "_ssn2" is the second entry of CampaignSeasons, so its index is 1.
            Assert.Equal(1, campaigns.GetSeasonIndex(seasonID));
        }
    }
}

// Stand-in for the PlayFab SDK (PlayFab.ClientModels): the requests and results of the leaderboard calls the game makes.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public string DisplayName;
        public int Position;
        public int StatValue;
        public PlayerProfileModel Profile;
    }

    // A player's profile comes with an entry only when the request asks for it; the local store gives the location of
    // the player's last login.
    public class PlayerProfileModel
    {
        public string DisplayName;
        public List<LocationModel> Locations;
        public List<TagModel> Tags;
    }

    public class LocationModel
    {
        public CountryCode? CountryCode;
    }

    public class TagModel
    {
        public string TagValue;
    }

    // A location's ISO 3166-1 country code (an enum of the codes in the SDK, whose ToString is the code).
    public struct CountryCode
    {
        private readonly string _code;

        public CountryCode(string code)
        {
            _code = code;
        }

        public override string ToString()
        {
            return _code;
        }
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
        public int? Version;
        public PlayerProfileViewConstraints ProfileConstraints;
    }

    // What of each player's profile an entry carries: the local store gives the locations where asked.
    public class PlayerProfileViewConstraints
    {
        public bool ShowDisplayName;
        public bool ShowLocations;
    }

    public class GetPlayerStatisticVersionsRequest
    {
        public string StatisticName;
    }

    public class GetPlayerStatisticVersionsResult
    {
        public List<PlayerStatisticVersion> StatisticVersions;
    }

    public class PlayerStatisticVersion
    {
        public uint Version;
    }

    public class GetLeaderboardAroundPlayerRequest
    {
        public string StatisticName;
        public string PlayFabId;
        public int? MaxResultsCount;
        public PlayerProfileViewConstraints ProfileConstraints;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
        public DateTime? NextReset;
    }

    public class GetLeaderboardAroundPlayerResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
        public DateTime? NextReset;
    }
}

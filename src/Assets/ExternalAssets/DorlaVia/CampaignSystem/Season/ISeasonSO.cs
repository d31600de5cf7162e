using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Reward;
using System;
using System.Collections.Generic;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Season
{
    public interface ISeasonSO
    {
        /// <summary>
        /// Unique identifier.
        /// </summary>        
        string ID { get; set; }

        /// <summary>
        /// Name of this Season
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Indicate if all matches in season has been completed. 
        /// </summary>
        bool Completed { get; set; }

        /// <summary>
        /// List of rewards for this Season
        /// </summary>
        List<SeasonRewardSO> Rewards { get; }

        ASeasonMatchSO AddMatch();

        /// <summary>
        /// Returns the match data from season.
        /// </summary>
        /// <param name="index">The match index in season.</param>
        /// <returns>The match at the specified index.</returns>
        ASeasonMatchSO GetMatch(int index);

        /// <summary>
        /// Returns the match data from season.
        /// </summary>
        /// <param name="matchID">The match ID in season.</param>
        /// <returns>The match with the specified ID.</returns>
        ASeasonMatchSO GetMatch(string matchID);

        /// <summary>
        /// Returns the number of matches in season.
        /// </summary>
        /// <returns>The number of matches in season.</returns>
        int GetMatchCount();

        /// <summary>
        /// Indicates if season is unlocked.
        /// </summary>
        bool Unlocked { get; set; }

        /// <summary>
        /// Event that occurs when saveable data is changed.
        /// </summary>
        Action<CampaignSOChangeType> OnChangeEvent { get; set; }

        /// <summary>
        /// Writes the default values in save data.
        /// </summary>
        void WriteDefaults();

        /// <summary>
        /// Returns the total number of earned stars in season.
        /// </summary>
        /// <returns>The total number of earned stars in season.</returns>
        int NumOfUnlockedStars();

        SeasonRewardSO GetRewardClaimed(string id);

        bool GetOrAddRewardClaimed(string id, out SeasonRewardSO seasonRewardSO);
    }
}

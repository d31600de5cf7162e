/*
 * Holds the campaign's seasons in order and relays data-change notifications to whoever listens.
 * Start numbers each season and links it, and through it its matches and requirements, to this
 * manager, then sends one Explicit change. Seasons and matches report later changes back through
 * DispatchDataChange, which passes them on through OnDataChangeEvent. Lookups compare against each
 * season's UniqueID.Value and return null or -1 when nothing matches.
 */
using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem
{
    public abstract class ACampaignsManager : MonoBehaviour
    {
        //The campaign the game's progress follows
        public static ACampaignsManager MainManager { get; protected set; }

        public event Action<CampaignGlobalChangeType> OnDataChangeEvent;

        public readonly Signal<string> SignalOnSeasonSelected = new Signal<string>();
        public readonly Signal<string, string> SignalOnMatchSelected = new Signal<string, string>();

        /// <summary>
        /// Subclasses fill this list, and Seasons returns this same list rather than a copy, so
        /// callers that change it change the manager's seasons.
        /// </summary>
        protected readonly List<ASeason> _seasons = new List<ASeason>();

        public List<ASeason> Seasons
        {
            get { return _seasons; }
        }

        protected virtual void Start()
        {
            for (int i = 0; i < Seasons.Count; i++)
            {
                // SeasonIndex counts from 1, so the first season in the list gets 1.
                Seasons[i].SeasonIndex = i + 1;
                Seasons[i].LinkRequirementObjects(this);
            }
            // This is sent after every season is linked, so each season's handler, which is added
            // while linking, receives it as well.
            DispatchDataChange(CampaignGlobalChangeType.Explicit);
        }

        public abstract bool StartMatch(string seasonID, string matchID);

        public void DispatchDataChange(CampaignGlobalChangeType changeType)
        {
            // With no subscribers, dispatching does nothing.
            if (OnDataChangeEvent != null)
            {
                OnDataChangeEvent(changeType);
            }
        }

        public ASeason GetSeason(string seasonID)
        {
            int index = GetSeasonIndex(seasonID);
            // The -1 that GetSeasonIndex returns for an unknown ID becomes null here.
            return index >= 0 ? Seasons[index] : null;
        }

        public ASeason GetSeason(int index)
        {
            return index >= 0 && index < Seasons.Count ? Seasons[index] : null;
        }

        public int GetSeasonIndex(string seasonID)
        {
            for (int i = 0; i < Seasons.Count; i++)
            {
                // Seasons without a UniqueID are skipped, and if two seasons share an ID the first
                // one in the list wins.
                if (Seasons[i].UniqueID != null && Seasons[i].UniqueID.Value == seasonID)
                {
                    return i;
                }
            }
            return -1;
        }

        public ASeasonMatch GetSeasonMatch(string seasonID, string matchID)
        {
            ASeason season = GetSeason(seasonID);
            return season != null ? season.GetSeasonMatch(matchID) : null;
        }

        //The current match is the last unlocked one
        public bool GetCurrentMatch(out string seasonID, out string matchID)
        {
            seasonID = null;
            matchID = null;
            // The scan never stops early, so the last pair written is the final unlocked match in
            // list order. For example, if matches 1 and 2 of the first season are unlocked and
            // nothing in the second season is, the result is the first season's match 2.
            for (int i = 0; i < Seasons.Count; i++)
            {
                ASeason season = Seasons[i];
                for (int j = 0; j < season.GetNumOfMatches(); j++)
                {
                    ASeasonMatch match = season.GetSeasonMatch(j);
                    if (match.IsUnlocked)
                    {
                        seasonID = season.UniqueID.Value;
                        matchID = match.UniqueID.Value;
                    }
                }
            }
            // When no match is unlocked, this returns false and both IDs stay null.
            return seasonID != null;
        }

        public string GetLastUnlockedSeasonID()
        {
            string seasonID;
            string matchID;
            GetCurrentMatch(out seasonID, out matchID);
            // This is the season that holds the current match, or null if no match is unlocked.
            return seasonID;
        }
    }
}

/*
 * Saves the league selection: the groups taking part, the player's chosen group and team, and an
 * initialized flag. The enum IDs are not serialized; their string forms are. OnInitialized
 * rebuilds the enums from those strings after a load, but only for an initialized league.
 * InitializeCupLeague sets everything and raises the flag, and WriteDefaults clears everything
 * back to uninitialized.
 */
using System;
using Assets.ExternalAssets.DorlaVia.CupSystem.Spider;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Core.Saving;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League
{
    public class LeagueCupSO: ASaveObject
    {
        [SerializeField] private bool _initialized;
        public CupGroupID[] LeagueGroupIds;

        [NonSerialized] private CupGroupID _selectedGroupID;
        [NonSerialized] private Teams.TeamID _selectedTeamID;

        [SerializeField] private string _selectedGroup;
        [SerializeField] private string _selectedTeam;

        public bool Initialized
        {
            get { return _initialized; }
            private set { _initialized = value; }
        }

        /// <summary>
        /// The setter keeps the saved string in step with the enum, so only values set through the
        /// property reach the save.
        /// </summary>
        public CupGroupID SelectedGroupID
        {
            get { return _selectedGroupID; }
            protected set
            {
                _selectedGroupID = value;
                _selectedGroup = _selectedGroupID.ToStringID();
            }
        }
        public Teams.TeamID SelectedTeamID
        {
            get { return _selectedTeamID; }
            protected set {
                _selectedTeamID = value;
                _selectedTeam = _selectedTeamID.ToStringID();
            }
        }
        

        public void InitializeCupLeague(CupGroupID[] leagueGroupIds, CupGroupID selectedGroupID, Teams.TeamID selectedTeamID)
        {
            this.LeagueGroupIds = leagueGroupIds;
            this.SelectedGroupID = selectedGroupID;
            this.SelectedTeamID = selectedTeamID;

            _initialized = true;
        }

        protected internal override void OnInitialized()
        {
            base.OnInitialized();

            // The guard skips parsing when the league is uninitialized, since WriteDefaults leaves
            // both strings null.
            if (_initialized)
            {
                _selectedGroupID = _selectedGroup.ToCupGroupID();
                _selectedTeamID = _selectedTeam.ToCupTeamID();
            }
        }

        public override void WriteDefaults()
        {
            _initialized = false;
            LeagueGroupIds = null;

            _selectedGroupID = CupGroupID.Undefined;
            _selectedTeamID = Teams.TeamID.Undefined;
            _selectedGroup = null;
            _selectedTeam = null;
        }
    }
}

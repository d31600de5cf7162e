/*
 * Saves a list of four player names per team, keyed by the team's string ID. Lookups scan the list
 * and return the first entry whose Team matches. SaveCouple updates that entry or appends a new
 * one, and saves after any change. The TeamID overloads convert to the string ID and forward to
 * the string versions.
 */
using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Core.Saving;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Players
{
    public class PlayerFillerSO : ASaveObject
    {
        [Serializable]
        public class TeamPlayers
        {
            public string Team;
            public string Player1;
            public string Player2;
            public string Player3;
            public string Player4;

            public TeamPlayers(string team, string player1, string player2, string player3, string player4)
            {
                Team = team;
                Player1 = player1;
                Player2 = player2;
                Player3 = player3;
                Player4 = player4;
            }
        }

        /// <summary>
        /// Set to an empty list by WriteDefaults. GetTeamPlayers copes with null, but SaveCouple's
        /// append branch needs the list to exist.
        /// </summary>
        public List<TeamPlayers> TeamPlayersList;

        public override void WriteDefaults()
        {
            TeamPlayersList = new List<TeamPlayers>();
        }


        public TeamPlayers GetTeamPlayers(TeamID teamID)
        {
            return GetTeamPlayers(teamID.ToStringID());
        }

        /// <summary>
        /// Linear search; returns null when the list is null or no entry matches.
        /// </summary>
        public TeamPlayers GetTeamPlayers(string teamID)
        {
            if (TeamPlayersList != null)
            {
                for (int i = 0; i < TeamPlayersList.Count; i++)
                {
                    TeamPlayers tp = TeamPlayersList[i];
                    if (tp.Team == teamID)
                    {
                        return tp;
                    }
                }
            }

            return null;
        }

        public TeamPlayers SaveCouple(TeamID teamID, string player1, string player2, string player3, string player4, bool overrideIfExist = true)
        {
            return SaveCouple(teamID.ToStringID(), player1, player2, player3, player4, overrideIfExist);
        }

        /// <summary>
        /// When an entry exists and overrideIfExist is false, it is returned unchanged and nothing
        /// is saved. Going through GetTeamPlayers first means SaveCouple never adds a second entry
        /// for the same team.
        /// </summary>
        public TeamPlayers SaveCouple(string teamID, string player1, string player2, string player3, string player4, bool overrideIfExist = true)
        {
            
            var tp = GetTeamPlayers(teamID);
            if (tp != null)
            {
                if (overrideIfExist)
                {
                    tp.Player1 = player1;
                    tp.Player2 = player2;
                    tp.Player3 = player3;
                    tp.Player4 = player4;
                    Save();
                }
            }
            else
            {
                // A team without an entry gets a new one, which is appended and saved.
                tp = new TeamPlayers(teamID, player1, player2, player3, player4);
                TeamPlayersList.Add(tp);
                Save();
            }

            return tp;
        }
    }
}

using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Teams
{
    /// <summary>
    /// The cup teams' definitions (the CupTeamDefinitions asset, served by Resources) and the results of the
    /// matches that no player plays: each of the maxScore chances goes to a team in proportion to its skill.
    /// </summary>
    public static class TeamPresets
    {
        private const string DefinitionsPath = "CupTeamDefinitions";

        private static TeamDefinitions _globalTeamDefinitions;

        public static TeamDefinitions GlobalTeamDefinitions
        {
            get
            {
                if (_globalTeamDefinitions == null)
                {
                    _globalTeamDefinitions = Resources.Load<TeamDefinitions>(DefinitionsPath);
                }
                return _globalTeamDefinitions;
            }
        }

        public static TeamDefinition GetTeamDefinition(string teamStringID)
        {
            return GetTeamDefinition(teamStringID.ToCupTeamID());
        }

        public static TeamDefinition GetTeamDefinition(TeamID teamID)
        {
            TeamDefinitions definitions = GlobalTeamDefinitions;
            if (definitions == null || definitions.List == null)
            {
                return null;
            }
            return definitions.List.Find(x => x.TeamID == teamID);
        }

        public static GeneratedMatchResult GenerateMatchResult(TeamID team1, TeamID team2, bool allowTie, int maxScore)
        {
            float skill1 = Skill(team1);
            float skill2 = Skill(team2);
            float chance1 = skill1 + skill2 > 0f ? skill1 / (skill1 + skill2) : 0.5f;

            var result = new GeneratedMatchResult();
            for (int i = 0; i < maxScore; i++)
            {
                if (Random.value < chance1) result.Score1++;
                else result.Score2++;
            }

            if (!allowTie && result.Score1 == result.Score2)
            {
                // A knock-out match needs a winner: the decider goes the same way as the chances.
                if (Random.value < chance1) result.Score1++;
                else result.Score2++;
            }
            return result;
        }

        private static float Skill(TeamID teamID)
        {
            TeamDefinition definition = GetTeamDefinition(teamID);
            return definition != null ? definition.Skill : 1f;
        }
    }
}

/*
 * Holds designer-edited team data in a ScriptableObject asset: an id, a localized name term, a
 * sprite and a skill value. It also maps TeamID values to fixed string ids and back by array
 * position. Index i of the string table stands for the TeamID whose integer value is i, so
 * reordering the table or the enum breaks these round trips.
 */
using System.Collections.Generic;
using Assets.Scripts.Utils.I2Utils;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Teams
{
	[System.Serializable]
	public class TeamDefinition
	{
		public TeamID TeamID;
		public I2TermSelector NameTerm;
		public Sprite TeamSprite;

		/// <summary>
		/// The tooltip gives the intended range: zero up to unbounded.
		/// </summary>
		[Tooltip("Set to [0-inf[")]
		public float Skill = 1f;
	}

	[CreateAssetMenu(fileName = "CupTeamDefinitions", menuName = "DorlaVia/League Cup/Cup Team Definitions")]
	public class TeamDefinitions : ScriptableObject
	{
		public Sprite DefaultSprite;

		public List<TeamDefinition> List;
	}

    public static class CupTeamExtensions
    {
        public static string ToStringID(this TeamID teamID)
        {
            var i = (int)teamID;
            // Out-of-range values, such as (TeamID)99 or -1, fall back to the first entry,
            // "UNDEF".
            if (i < 0 || i >= CupTeamStringIDs.Length) i = 0;
            return CupTeamStringIDs[i];
        }

        public static TeamID ToCupTeamID(this string cupTeamStringID)
        {
            // Uses exact, case-sensitive string equality, so "team01" is not found and maps to
            // Undefined.
            var i = System.Array.IndexOf(CupTeamStringIDs, cupTeamStringID);
            if (i < 0) return TeamID.Undefined;

            return (TeamID)i;
        }

        private static readonly string[] CupTeamStringIDs = new string[]
        {
	        "UNDEF",
	        "Team01",
	        "Team02",
	        "Team03",
	        "Team04",
	        "Team05",
	        "Team06",
	        "Team07",
	        "Team08",
	        "Team09",
	        "Team10",
	        "Team11",
	        "Team12",
	        "Team13",
	        "Team14",
	        "Team15",
	        "Team16",
	        "Team17",
	        "Team18",
	        "Team19",
	        "Team20",
	        "Team21",
	        "Team22",
	        "Team23",
	        "Team24",
	        "Team25",
	        "Team26",
	        "Team27",
	        "Team28",
	        "Team29",
	        "Team30",
	        "Team31",
	        "Team32",
	        "Team33",
	        "Team34",
	        "Team35",
	        "Team36",
	        "Team37",
	        "Team38",
	        "Team39",
	        "Team40",
        };
    }
}

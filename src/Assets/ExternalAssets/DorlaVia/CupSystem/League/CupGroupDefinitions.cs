/*
 * Defines a Unity asset that holds a list of cup groups, each with a group ID, a localized name
 * term and its team IDs. It also converts group IDs to and from string IDs by their position in
 * one fixed array.
 */
using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Utils.I2Utils;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League
{
    [CreateAssetMenu(fileName = "CupGroupDefinitions", menuName = "DorlaVia/League Cup/Cup Group Definitions")]
    public class CupGroupDefinitions : ScriptableObject
    {
        public List<CupGroupDefinition> List;
    }

    public static class CupGroupExtensions
    {
        /// <summary>
        /// The order of this array must follow the numeric values of CupGroupID, because the enum
        /// value is used directly as the index.
        /// </summary>
        private static readonly string[] CupGroupStringIDs = new[]
        {
            "UNDEF",
            "GroupA",
            "GroupB",
            "GroupC",
            "GroupD",
            "GroupE",
            "GroupF",
            "GroupG",
            "GroupH",
        };

        public static string ToStringID(this CupGroupID cupGroupID)
        {
            int index = (int) cupGroupID;
            // Values outside the array, such as 12 or -1, fall back to index 0, so they give
            // "UNDEF".
            if (index < 0 || index >= CupGroupStringIDs.Length)
                index = 0;
            return CupGroupStringIDs[index];
        }

        public static CupGroupID ToCupGroupID(this string cupGroupStringID)
        {
            // The match is exact and case-sensitive. "groupa" or null gives -1, so the result is
            // CupGroupID.Undefined.
            int index = Array.IndexOf(CupGroupStringIDs, cupGroupStringID);
            if (index < 0)
                return CupGroupID.Undefined;
            return (CupGroupID) index;
        }
    }

    [Serializable]
    public class CupGroupDefinition
    {
        public CupGroupID GroupID;
        public I2TermSelector NameTerm;
        public TeamID[] TeamIds;
    }
}

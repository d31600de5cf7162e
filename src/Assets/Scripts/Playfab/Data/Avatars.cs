/*
 * Editor-creatable asset holding the list of avatar entries for players.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Playfab.Data
{
    [CreateAssetMenu(fileName = "Avatars", menuName = "DorlaVia/Presets/Avatars Container")]
    public class Avatars : ScriptableObject
    {
        public List<AvatarsAndID> AvatarsForPlayers;
    }
}

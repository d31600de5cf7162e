using UnityEngine;

namespace Assets.Scripts.Data.AppData
{
    /// <summary>
    /// Info for the loaded card.
    /// </summary>
    public struct LoadedCard
    {
        public string ID;
        public int Level;
    }
}

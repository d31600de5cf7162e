/*
 * A serializable entry pairing a chest's ID pair with a float Weight, editable in Unity's
 * inspector.
 */
using System;

namespace Assets.Scripts.Objects.Chests
{
    [Serializable]
    public class ChestProbability
    {
        public float Weight;
        public ChestID ChestID;
        public ChestSecondaryID ChestSecondaryID;
    }
}

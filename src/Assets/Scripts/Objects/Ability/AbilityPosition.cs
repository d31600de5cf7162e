using System;
using UnityEngine;
using Assets.Scripts.Data;

namespace Assets.Scripts.Objects.Ability
{
    [Serializable]
    public struct AbilityPosition
    {
        /// <summary>
        /// Global - default, OwnerLocal - relative to the user position, OpponentLocal - relative to the opponent position
        /// </summary>
        public Vector3 position;
        public AbilityPositionType type;

        public AbilityPosition(Vector3 pos, AbilityPositionType type)
        {
            position = pos;
            this.type = type;
        }

        public AbilityPosition(AbilityPosition copy) : this(copy.position, copy.type) {

        }
    }
}

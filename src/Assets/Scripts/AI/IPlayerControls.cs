/*
 * Holds a player's input flags for moving left or right, jumping, kicking and using an ability,
 * settable one at a time or all together with SetAll.
 */
using UnityEngine;

namespace Assets.Scripts.AI
{
    public interface IPlayerControls 
    {
        bool MoveLeft { get; set; }

        // Move the object to the right:
        bool MoveRight { get; set; }

        bool Jump { get; set; }

        bool Kick { get; set; }

        bool Ability { get; set; }

        void SetAll(bool moveLeft, bool moveRight, bool jump, bool kick, bool ability);

        void Reset();
    }
}

/*
 * Holds the four SpriteRenderer parts of an avatar, the world-space counterpart of
 * PlayerAvatarImageView.
 */
using UnityEngine;

namespace Assets.Scripts.Graphic.LeveledCards.Player
{
    public class PlayerAvatarSpriteView : MonoBehaviour
    {
        public SpriteRenderer Head;
        public SpriteRenderer Body;
        public SpriteRenderer LeftHand;
        public SpriteRenderer RightHand;
    }
}

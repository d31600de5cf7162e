/*
 * Copies one avatar definition's head, body and hand sprites onto two renderings of the same
 * figure: a UI Image view and a SpriteRenderer view. Either view, and any single part, may be
 * unassigned and is then skipped, so a prefab can carry one view or both. ResetHandRotation sets
 * the hands of both views back to zero world rotation.
 */
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine;

namespace Assets.Scripts.Graphic.LeveledCards.Player
{

    public class PlayerAvatarController : MonoBehaviour
    {
        public PlayerAvatarImageView ImageView;
        public PlayerAvatarSpriteView SpriteView;

        /// <summary>
        /// A null definition leaves every sprite unchanged rather than clearing it. Both hands take
        /// the same HandSprite.
        /// </summary>
        public void SetPlayer(PlayerAvatarDefinition playerAvatarDefinition)
        {
            if (ImageView != null && playerAvatarDefinition != null)
            {
                if (ImageView.Head != null)
                {
                    ImageView.Head.sprite = playerAvatarDefinition.HeadSprite;
                }
                if (ImageView.Body != null)
                {
                    ImageView.Body.sprite = playerAvatarDefinition.BodySprite;
                }
                if (ImageView.LeftHand != null)
                {
                    ImageView.LeftHand.sprite = playerAvatarDefinition.HandSprite;
                }
                if (ImageView.RightHand != null)
                {
                    ImageView.RightHand.sprite = playerAvatarDefinition.HandSprite;
                }
            }
            // The sprite view is filled independently of the image view, so the two stay matched
            // when both are present.
            if (SpriteView != null && playerAvatarDefinition != null)
            {
                if (SpriteView.Head != null)
                {
                    SpriteView.Head.sprite = playerAvatarDefinition.HeadSprite;
                }
                if (SpriteView.Body != null)
                {
                    SpriteView.Body.sprite = playerAvatarDefinition.BodySprite;
                }
                if (SpriteView.LeftHand != null)
                {
                    SpriteView.LeftHand.sprite = playerAvatarDefinition.HandSprite;
                }
                if (SpriteView.RightHand != null)
                {
                    SpriteView.RightHand.sprite = playerAvatarDefinition.HandSprite;
                }
            }
        }

        /// <summary>
        /// This sets transform.rotation, which is world space, so the hands end up upright even
        /// under a rotated parent; no other part of the figure is touched.
        /// </summary>
        public void ResetHandRotation()
        {
            if (ImageView != null)
            {
                if (ImageView.LeftHand != null)
                {
                    ImageView.LeftHand.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                }
                if (ImageView.RightHand != null)
                {
                    ImageView.RightHand.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                }
            }
            if (SpriteView != null)
            {
                if (SpriteView.LeftHand != null)
                {
                    SpriteView.LeftHand.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                }
                if (SpriteView.RightHand != null)
                {
                    SpriteView.RightHand.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                }
            }
        }
    }
}

/*
 * Shows one season tab as locked, unlocked or completed by swapping its background sprite, showing
 * or hiding a status icon and enabling or disabling its button. It also scales the tab up while it
 * is selected and reports its anchored X position. Every referenced component is null-checked, so
 * a tab can leave any of them unassigned.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.Scripts.Core.ExtensionMethods;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.CampaignScreen.Display
{
    public class SeasonTabView : MonoBehaviour
    {
        /// <summary>
        /// Visual state picked by the owning controller; each value maps to one background sprite.
        /// </summary>
        public enum State
        {
            Locked,
            Unlocked,
            Completed
        }

        public Button Button;
        public Image Background;
        public Image StatusImage;

        [Space(5)]
        public Sprite LockedBackground;
        public Sprite UnlockedBackground;
        public Sprite CompletedBackground;

        [Space(5)]
        public Sprite LockedIcon;
        public Sprite CompletedIcon;

        /// <summary>
        /// Cached lazily on first use, so SetSelected and GetLocalX work whichever one is called
        /// first.
        /// </summary>
        private RectTransform _rectTransform;

        /// <summary>
        /// Applies the state's sprites and button availability. Example: Locked sets
        /// LockedBackground, shows the status image with LockedIcon, and disables the Button
        /// component so clicks are not handled.
        /// </summary>
        public void SetState(State state)
        {
            switch (state)
            {
                case State.Locked:
                    if (Background != null)
                    {
                        Background.sprite = LockedBackground;
                    }
                    if (StatusImage != null)
                    {
                        StatusImage.enabled = true;
                        StatusImage.sprite = LockedIcon;
                    }
                    if (Button != null)
                    {
                        Button.enabled = false;
                    }
                    break;
                case State.Unlocked:
                    if (Background != null)
                    {
                        Background.sprite = UnlockedBackground;
                    }
                    if (StatusImage != null)
                    {
                        // An unlocked tab has no badge, so the icon is hidden rather than given a
                        // sprite.
                        StatusImage.enabled = false;
                    }
                    if (Button != null)
                    {
                        Button.enabled = true;
                    }
                    break;
                case State.Completed:
                    if (Background != null)
                    {
                        Background.sprite = CompletedBackground;
                    }
                    if (StatusImage != null)
                    {
                        StatusImage.enabled = true;
                        StatusImage.sprite = CompletedIcon;
                    }
                    if (Button != null)
                    {
                        Button.enabled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Selection is shown only through scale; the tab's sprites are left unchanged.
        /// </summary>
        public void SetSelected(bool selected)
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            if (selected)
            {
                // Grows the tab by 20% on X and Y while keeping Z at 1, so a 100-unit-wide tab
                // appears 120 units wide.
                _rectTransform.localScale = new Vector3(1.2f, 1.2f, 1f);
            }
            else
            {
                _rectTransform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Returns the position relative to the anchors, not a world position, so callers should
        /// compare it only with positions in the same parent.
        /// </summary>
        public float GetLocalX()
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform.anchoredPosition.x;
        }
    }
}

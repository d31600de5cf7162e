/*
 * Chooses a match button's background sprite from three settable values. Each property setter
 * stores its value and repaints at once, so changes need no Update loop. The order of precedence
 * is latest, then zero stars shown as locked or unlocked, then the star tier.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.CampaignScreen.Display
{
    /// <summary>
    /// Match background brush. Sets the sprite to be displayed based on the match state.
    /// This is designed to be more of a triggerevent method instead of an update method (it's a brush).
    /// </summary>
    public class MatchBackgrounDisplay : MonoBehaviour {

        public Image              Image;						//< UI Image component. Explicitly declared and checked before use.

        //The different states
        public Sprite     LockedSprite;
        public Sprite    UnlockedSprite;
        public Sprite      BronzeSprite;
        public Sprite      SilveSprite;
        public Sprite        GoldSprite;
        public Sprite      LatestSprite;

        //SerializeField for debug incase a value breaks.
        [SerializeField] private bool _isLocked;
        /// <summary>
        /// Setting several properties in a row repaints once per setter; only the final state is
        /// seen.
        /// </summary>
        public bool IsLocked {
            get { return _isLocked; }
            set {
                _isLocked = value;
                UpdateImage();
            }
        }
        [SerializeField] private bool _isLatest;
        public bool IsLatest {
            get { return _isLatest; }
            set {
                _isLatest = value;
                UpdateImage();
            }
        }
        /// <summary>
        /// Serialized, so an Inspector value is kept, but editing it there bypasses the setter and
        /// does not repaint.
        /// </summary>
        [SerializeField] private int _stars;
        public int Stars {
            get { return _stars; }
            set {
                _stars = value;
                UpdateImage();
            }
        }

        /// <summary>
        /// Does nothing without an Image. IsLatest overrides both lock state and stars, and
        /// IsLocked only matters when Stars is 0.
        /// </summary>
        private void UpdateImage() {
            if (Image != null) {
                //Try to use the latest sprite ("PLAY")
                if (IsLatest) {
                    Image.sprite = LatestSprite;
                }
                //No stars, so it's just locked or unlocked, but not played
                else if (Stars == 0) {
                    Image.sprite = (IsLocked)? LockedSprite: UnlockedSprite;
                }
                //Otherwise, sprite stars based on how many you've acquired
                else {
                    // Example: Stars 2 gives SilveSprite, while Stars 4 or a negative count falls
                    // to default and shows LockedSprite whatever IsLocked is.
                    switch (Stars) {
                        case 1: { Image.sprite = BronzeSprite;  break; }
                        case 2: { Image.sprite = SilveSprite;   break; }
                        case 3: { Image.sprite = GoldSprite;    break; }
                        default: { Image.sprite = LockedSprite; break; }
                    }
                }
            }
        }
    }
}

/*
 * Holds the inspector references for one rewarded card's parts: avatar, background, ribbons, class
 * icon, info button, level, quality and count texts, and progress bar; it has no logic of its own.
 */
using Assets.Scripts.Graphic.LeveledCards.Player;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.LeveledCards
{
    public class RewardedCardView : MonoBehaviour
    {
        public PlayerAvatarController AvatarController;
        public Image CardBackground;
        public Image CardCountRibbonImage;
        public Image ClassImage;
        public Button InfoButton;
        public Text LevelNumText;
        public Text QualityText;
        public Text RewardedCardCount;
        public GameObject RibbonNew;
        public CardProgressBar ProgressBar;
    }
}

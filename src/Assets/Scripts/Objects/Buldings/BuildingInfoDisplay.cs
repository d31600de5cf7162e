/*
 * Each time it is enabled, reads the configured building's level and, if the building is built,
 * switches the display to its unlocked look. That look shows the level, the active colour, the
 * reward icon and the daily reward amount. Nothing is reset for level 0, so the objects keep
 * whatever state they had.
 */
using Assets.Scripts.Screens.StadiumScreen;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Objects.Buldings
{
    public class BuildingInfoDisplay : MonoBehaviour
    {
        public Sprite RewardIcon;

        public Color ActiveColor;
        public bool UseSuffix = false;

        [Space(5)]
        public GameObject LockIcon;
        public GameObject LevelGO;
        public Text LevelText;
        public GameObject RewardsGO;
        public Text RewardsText;

        public Image Background;
        public Image RewardImage;

        public BuildingID BuildingId = BuildingID.Undefined;

        private void Start()
        {

        }

        void OnEnable()
        {
            InitializeDisplay();
        }

        private void InitializeDisplay()
        {
            // The Undefined check matters because GetBuildingLevel throws for Undefined.
            if (BuildingId == BuildingID.Undefined)
            {
                return;
            }

            int level = BuildingUtils.GetBuildingLevel(BuildingId);
            if (level > 0)
            {
                LockIcon.SetActive(false);
                Background.color = ActiveColor;
                RewardImage.sprite = RewardIcon;

                LevelGO.SetActive(true);
                LevelText.text = level.ToString();

                RewardsGO.SetActive(true);
                // Example: a reward value of 5 with UseSuffix shows "5x", and without it shows
                // "5".
                RewardsText.text = BuildingUtils.GetDailyReward(BuildingId, level).Value + (UseSuffix ? "x" : string.Empty);
            }
        }

    }
}

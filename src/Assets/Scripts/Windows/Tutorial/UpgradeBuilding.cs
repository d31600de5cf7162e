/*
 * Tutorial task asset that runs the base step logic and then, only when CurrentIndex equals 1,
 * sends the UpgradeBuildingID event through WindowRef.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "UpgradeBuilding", menuName = "DorlaVia/Tutorial/UpgradeBuilding")]
    public class UpgradeBuilding : TutorialTask
    {
        public static string UpgradeBuildingID = "UpgradeBuilding";
        // Use this for initialization
        void Start () {
	
        }
	
        // Update is called once per frame
        void Update () {
	
        }

        protected override void GetNextPart()
        {
            base.GetNextPart();

            switch (CurrentIndex)
            {
                case 1:
                    // Same argument pattern as the other tutorial tasks: the event ID, true and 1.
                    WindowRef.PropagateGameEvent(UpgradeBuildingID, true, 1);
                    break;
            }
        }
    }
}

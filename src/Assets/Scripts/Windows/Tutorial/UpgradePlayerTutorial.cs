/*
 * Tutorial task asset for upgrading a player that runs the base step logic, then sends the
 * UpgradePlayerTutID event through WindowRef when CurrentIndex equals 1; other indices add
 * nothing.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "UpgradePlayerTutorialTask", menuName = "DorlaVia/Tutorial/UpgradePlayerTutorialTask")]
    public class UpgradePlayerTutorial : TutorialTask
    {
        public static string UpgradePlayerTutID = "UpgradePlayerTut";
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
                    // Uses the same true and 1 arguments as the other tutorial tasks.
                    WindowRef.PropagateGameEvent(UpgradePlayerTutID, true, 1);
                    break;
            }
        }
    }
}

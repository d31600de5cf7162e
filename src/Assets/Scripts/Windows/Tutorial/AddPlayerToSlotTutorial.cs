/*
 * Tutorial step asset that sends the PlayerSlotTut event to the task's window at parts 1 and 2.
 */
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "AddPlayerToSlotTutorialTask", menuName = "DorlaVia/Tutorial/AddPlayerToSlotTutorialTask")]
    public class AddPlayerToSlotTutorial : TutorialTask
    {
        public static string AddPlayerSlotTutID = "PlayerSlotTut";

        protected override void GetNextPart()
        {
            base.GetNextPart();
            // Read after the base step has run; any other index sends nothing. The part number is
            // passed as the last argument.
            switch (CurrentIndex)
            {
                case 1:
                    WindowRef.PropagateGameEvent(AddPlayerSlotTutID, true, 1);
                    break;
                case 2:
                    WindowRef.PropagateGameEvent(AddPlayerSlotTutID, true, 2);
                    break;
                default:
                    break;
            }
        }
    }
}

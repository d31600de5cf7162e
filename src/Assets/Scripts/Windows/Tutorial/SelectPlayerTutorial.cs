/*
 * Tutorial step asset that sends SelectPlayerTut, with part number 1, to the task's window at part
 * 1.
 */
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "SelectPlayerTutorialTask", menuName = "DorlaVia/Tutorial/SelectPlayerTutorialTask")]
    public class SelectPlayerTutorial : TutorialTask
    {
        public static string SelectPlayerTutID = "SelectPlayerTut";

        protected override void GetNextPart()
        {
            base.GetNextPart();
            // Targets WindowRef rather than the active window; every index other than 1 sends
            // nothing.
            switch (CurrentIndex)
            {
                case 1:
                    WindowRef.PropagateGameEvent(SelectPlayerTutID, true, 1);
                    break;
                default:
                    break;
            }
        }
    }
}

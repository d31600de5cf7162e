/*
 * Tutorial step asset that sends the ScreenIDbuild event, with part number 1, to the active
 * BuildingPopupWindowController when the task reaches part 1.
 */
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "BuildBrickyard", menuName = "DorlaVia/Tutorial/BuildBrickyard")]
    public class BuildBrickyard : TutorialTask
    {
        public static string UpdateScreenID = "ScreenIDbuild";
        
        protected override void GetNextPart()
        {
            base.GetNextPart();
            switch (CurrentIndex)
            {
                case 1:
                    // With no active window nothing is sent; otherwise it must be a
                    // BuildingPopupWindowController, or the cast throws InvalidCastException.
                    if(ActiveWindowRef != null)
                    {
                        var win = (BuildingPopupWindowController) ActiveWindowRef;
                        win.PropagateGameEvent(UpdateScreenID, true, 1);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}

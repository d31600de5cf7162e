/*
 * Tutorial step asset that sends the ScreenIDcomplete event, with part number 1, to the active
 * StadiumController when the task reaches part 1.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Screens.StadiumScreen;
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "BrickyardComplete", menuName = "DorlaVia/Tutorial/BrickyardComplete")]
    public class BrickyardComplete : TutorialTask
    {
        public static string UpdateScreenID = "ScreenIDcomplete";

        protected override void GetNextPart()
        {
            base.GetNextPart();
            switch (CurrentIndex)
            {
                case 1:
                    // With no active window nothing is sent; otherwise the active window must be a
                    // StadiumController, or the cast throws InvalidCastException.
                    if(ActiveWindowRef != null)
                    {
                        var win = (StadiumController)ActiveWindowRef;
                        win.PropagateGameEvent(UpdateScreenID, true, 1);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Tutorial task asset, made from the editor's asset menu, that sends the UpdateScreenID event
 * through WindowRef with true and 1 when its step reaches index 1.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "UpdateStadiumScreen", menuName = "DorlaVia/Tutorial/UpdateStadiumScreen")]
    public class UpdateStadiumScreen : TutorialTask
    {
        public static string UpdateScreenID = "ScreenIDmenu";

        protected override void GetNextPart()
        {
            // The base step logic runs before the switch reads CurrentIndex.
            base.GetNextPart();

            switch (CurrentIndex)
            {
                case 1:
                    WindowRef.PropagateGameEvent(UpdateScreenID, true, 1);
                    break;
            }
        }
    }
}

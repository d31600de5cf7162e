/*
 * Tutorial step asset that sends the ScreenIDpig event, with part number 1, to the active
 * PiggyBankWindowController when the task reaches part 1.
 */
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "DestroyPig", menuName = "DorlaVia/Tutorial/DestroyPig")]
    public class DestroyPig : TutorialTask
    {
        public static string UpdateScreenID = "ScreenIDpig";
        
        protected override void GetNextPart()
        {
            base.GetNextPart();
            switch (CurrentIndex)
            {
                case 1:
                    // With no active window nothing is sent; otherwise it must be a
                    // PiggyBankWindowController, or the cast throws InvalidCastException.
                    if(ActiveWindowRef != null)
                    {
                        var win = (PiggyBankWindowController) ActiveWindowRef;
                        win.PropagateGameEvent(UpdateScreenID, true, 1);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}

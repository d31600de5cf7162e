/*
 * Tutorial step asset that sends the selectStash event, with part number 1, to the active
 * NewShopWindowController when the task reaches part 1.
 */
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "SelectShopStash", menuName = "DorlaVia/Tutorial/SelectShopStash")]
    public class SelectShopStash : TutorialTask
    {
        public static string SelectEventID = "selectStash";
        
        protected override void GetNextPart()
        {
            base.GetNextPart();
            switch (CurrentIndex)
            {
                case 1:
                    // With no active window nothing is sent; otherwise it must be a
                    // NewShopWindowController, or the cast throws InvalidCastException.
                    if(ActiveWindowRef != null)
                    {
                        var win = (NewShopWindowController) ActiveWindowRef;
                        win.PropagateGameEvent(SelectEventID, true, 1);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Tutorial task asset, made from the editor's asset menu, that runs the base step logic and sends
 * no event at any index.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    [CreateAssetMenu(fileName = "UpgradeBrickyard", menuName = "DorlaVia/Tutorial/UpgradeBrickyard")]
    public class UpgradeBrickyard : TutorialTask
    {
        /// <summary>
        /// Public static and not readonly, so any code can change it.
        /// </summary>
        public static string UpdateScreenID = "ScreenIDupgrade";

        protected override void GetNextPart()
        {
            base.GetNextPart();
            switch (CurrentIndex)
            {
                case 1:
                    break;
            }
        }
    }
}

/*
 * Window controller whose open preparation, Start and Update are empty, so it adds no behaviour of
 * its own to its base window.
 */
using Assets.Scripts.Windows.Extensions;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
    public class BuildingsInfoPopupController : PuppetBaseWindowController
    {
        protected internal override void PrepareToOpenWindow(object context)
        {
            
        }

        private void Start()
        {
            
        }

        private void Update()
        {
            
        }
    }
}

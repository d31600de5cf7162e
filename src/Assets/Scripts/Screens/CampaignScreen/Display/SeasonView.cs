/*
 * Reports the season panel's layout width, read from the minimum width of a LayoutElement on the
 * same object, or -1 when there is none.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.CampaignScreen.Display
{
    public class SeasonView : MonoBehaviour
    {
        private LayoutElement _layoutElement;

        /// <summary>
        /// The lookup is retried on every call until a LayoutElement is found; -1 cannot be a real
        /// width, so callers can tell it apart.
        /// </summary>
        public float GetLayoutWidth()
        {
            if (_layoutElement == null)
            {
                _layoutElement = GetComponent<LayoutElement>();
            }
            if (_layoutElement != null)
            {
                return _layoutElement.minWidth;
            }
            return -1;
        }
    }
}

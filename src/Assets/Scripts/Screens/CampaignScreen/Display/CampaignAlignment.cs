/*
 * Lays out the season views side by side in a row centred on the container. On enable it sets the
 * container width to ItemWidth times the view count and places each view's x anchored position one
 * ItemWidth apart.
 */
using UnityEngine;

namespace Assets.Scripts.Screens.CampaignScreen.Display
{
    /// <summary> Handle spacing between championships.
    /// </summary>
    public class CampaignAlignment : MonoBehaviour {

        public SeasonView[] Views;

        public int ItemWidth = 1280;

        //on enabled, set the width manually to accommodate the number of views
        private void OnEnable() {
            //Manually set the CampaignContainer width
            RectTransform viewContainer = gameObject.GetComponent<RectTransform>();
            float controllerWidth = ItemWidth * Views.Length;
            viewContainer.sizeDelta = new Vector2(controllerWidth, 10);

            // Starts half the extra width left of centre. With 3 views of 1280, the width is 3840
            // and the positions are -1280, 0 and 1280.
            float xPos = -(controllerWidth - ItemWidth) / 2;

            for (int viewIndex = 0; viewIndex < Views.Length; viewIndex++) {
                //Get Component
                SeasonView view = Views[viewIndex];
                RectTransform rect = view.GetComponent<RectTransform>();
                Vector2 newPos = rect.anchoredPosition;
                newPos.x = xPos;
                rect.anchoredPosition = newPos;
                xPos += ItemWidth;
            }
        }

        private void OnDisable() {
            for (int viewIndex = 0; viewIndex < Views.Length; viewIndex++) {
            }
        }

        public void OnLeftClicked() {
        }

        public void OnRightClicked() {
        }
    }
}

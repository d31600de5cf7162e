/*
 * Switches a card display between lab states by toggling two background objects, the Activated
 * flag and whether the button is interactable. SetToRegularBg is the reset: it turns both
 * backgrounds off and makes the button interactable again.
 */
using Assets.Scripts.Objects.LeveledCards.Presets;
using System;

using UnityEngine;

namespace Assets.Scripts.Graphic.LeveledCards
{
    public class LabCardDisplay : CardDisplay
    {
        public GameObject ActiveBg;
        public GameObject NonActiveBg;

        /// <summary>
        /// Only SetToActive and SetToRegularBg change this flag; DeactivateDisplay leaves it as it
        /// was.
        /// </summary>
        public Boolean Activated = false;

        /// <summary>
        /// NonActiveBg is not hidden here, so a display that was deactivated earlier keeps that
        /// background until SetToRegularBg runs.
        /// </summary>
        public void SetToActive()
        {
            Activated = true;

            if (ActiveBg != null)
            {
                ActiveBg.SetActive(true);
            }

            if (Button != null)
            {
                Button.interactable = false;
            }
        }

        public void SetToRegularBg()
        {
            Activated = false;

            if (NonActiveBg != null)
            {
                NonActiveBg.SetActive(false);
            }

            if (ActiveBg != null)
            {
                ActiveBg.SetActive(false);
            }

            if (Button != null)
            {
                Button.interactable = true;
            }
        }

        public void DeactivateDisplay()
        {
            if (NonActiveBg != null)
            {
                NonActiveBg.SetActive(true);
            }

            if (Button != null)
            {
                Button.interactable = false;
            }
        }

        public void ShowPlayerAvatar()
        {
            if (AvatarController != null)
                AvatarController.gameObject.SetActive(true);
        }

        public void HidePlayerAvatar()
        {
            if (AvatarController != null)
                AvatarController.gameObject.SetActive(false);
        }

        public CardID GetCurrentCardId()
        {
            return CurrentCardID;
        }
    }
}

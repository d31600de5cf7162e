/*
 * A timer controller that carries a building's pop-up data and an inspector-hidden ShowingVideo
 * flag, and hides its optional upgrade animation once the timer expires.
 */
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Windows;
using UnityEngine;

namespace Assets.Scripts.Screens.StadiumScreen
{
    public class BuildingTimerController : TimerController
    {
        public GameObject UpgradeAnimation;

        [HideInInspector]
        public bool ShowingVideo;

        public BuildingPopupData BuildingData { get; set; }

        protected override void OnStateChange(TimerState newState)
        {
            if (newState == TimerState.Expired && UpgradeAnimation != null)
            {
                UpgradeAnimation.SetActive(false);
            }
        }
    }
}

/*
 * Drives a stadium navigation badge from three kinds of readiness: a free build slot, a building
 * whose timer has finished, and buildings waiting to be claimed. CheckData rebuilds all of them
 * from current timers and global data each time the component is enabled. The timer and
 * stadium-screen signals hooked in Start then change single flags or the claim list. Every change
 * ends in ActualizeTargetObject, which turns the flags into one badge state and a count and shows
 * the matching background. The claim list may be swapped whole for the one the daily reward timer
 * returns.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data;
using Assets.Scripts.Screens.StadiumScreen;
using Assets.Scripts.Timers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Navigation
{
    public class StadiumChangeChecker : MonoBehaviour
    {
        public GameObject TargetObject;
        public GameObject ReadyBuildingBG, ReadySlotBuildBG, RewardBG;
        public Text number;

        private bool _stadiumRewardReady;
        private bool _buildingReady;
        private bool _buildSlotReady;
        
        /// <summary>
        /// Badge choice made by ActualizeTargetObject: 0 means a building is ready, 1 means claims
        /// are waiting, 2 means a build slot is free, and -1 means nothing to show.
        /// </summary>
        private int _state = -1;
        private int _count;

        private List<BuildingID> readyToClaim;

        private void Start()
        {
            // The reward timer signals are hooked only if its reference exists at this moment; if
            // it is null here, this component never hooks them.
            ConsumedTimersChecker.OnBuildingExpiredSignal.AddListener(OnBuildingReady);
            if (QUAROVIOTimerManager.StadiumDailyRewardTimerRef != null)
            {
                QUAROVIOTimerManager.StadiumDailyRewardTimerRef.OnTimerExpiredSignal.AddListener(OnStadiumRewardReady);
                QUAROVIOTimerManager.StadiumDailyRewardTimerRef.OnBuidldingClaimReady.AddListener(OnReadyClaim);
                QUAROVIOTimerManager.StadiumDailyRewardTimerRef.OnBuidldingReset.AddListener(OnClaim);
            }
            StadiumController.OnClaimButtonClickedSignal.AddListener(OnClaimClicked);
            StadiumController.OnDoneButtonClickedSignal.AddListener(OnDoneClicked);
            StadiumController.OnBuildingScreenExitSignal.AddListener(OnExitBuildMode);
        }

        private void OnEnable()
        {
            // Unity calls OnEnable before Start, so this first check runs before any signal is
            // hooked and needs the list to exist already.
            if (readyToClaim == null)
            {
                readyToClaim = new List<BuildingID>();
            }
            CheckData();
        }
        private void OnDestroy()
        {
            ConsumedTimersChecker.OnBuildingExpiredSignal.RemoveListener(OnBuildingReady);
            if (QUAROVIOTimerManager.StadiumDailyRewardTimerRef != null)
            {
                QUAROVIOTimerManager.StadiumDailyRewardTimerRef.OnTimerExpiredSignal.RemoveListener(OnStadiumRewardReady);
                QUAROVIOTimerManager.StadiumDailyRewardTimerRef.OnBuidldingClaimReady.RemoveListener(OnReadyClaim);
                QUAROVIOTimerManager.StadiumDailyRewardTimerRef.OnBuidldingReset.RemoveListener(OnClaim);
            }
            StadiumController.OnClaimButtonClickedSignal.RemoveListener(OnClaimClicked);
            StadiumController.OnDoneButtonClickedSignal.RemoveListener(OnDoneClicked);
            StadiumController.OnBuildingScreenExitSignal.RemoveListener(OnExitBuildMode);
        }

        [ContextMenu("Do Something")]
        bool IsRunningTimer()
        {
            TimerInfoSO info = Singleton<TimerManager>.Instance.tm.GetTimerInfo(StadiumController.StadiumTimerID);
            return info != null && info.IsExpired == false;
        }

        void OnClaimClicked()
        {
            _stadiumRewardReady = false;
            ActualizeTargetObject();
        }
        void OnDoneClicked()
        {
            _buildingReady = false;
            ActualizeTargetObject();
        }
        void OnStadiumRewardReady()
        {
            _stadiumRewardReady = true;
            readyToClaim = QUAROVIOTimerManager.StadiumDailyRewardTimerRef.GetBuildingReadyToClaim();
            ActualizeTargetObject();
        }
        void OnBuildingReady()
        {
            _buildingReady = true;
            _buildSlotReady = true;
            ActualizeTargetObject();
        }
        void OnExitBuildMode()
        {
            // Only the slot flag is refreshed here; a slot counts as free when the stadium timer
            // info is missing or expired.
            _buildSlotReady = !IsRunningTimer();
            ActualizeTargetObject();
        }
        void OnReadyClaim(BuildingID building)
        {
            // Repeated ready signals for the same building are ignored, so each building adds at
            // most one to the count.
            int index = readyToClaim.FindIndex(x => x == building);
            if (index == -1)
            {
                readyToClaim.Add(building);
                ActualizeTargetObject();
            }
        }
        void OnClaim(BuildingID building)
        {
            bool found = readyToClaim.Remove(building);
            if (found)
            {
                ActualizeTargetObject();
            }
        }

        void ActualizeTargetObject()
        {
            // The three checks run from lowest to highest priority and each overwrites _state, so
            // a ready building (0) wins over claims (1), which win over a free slot (2), while
            // _count adds them all. Example: a free slot, two claims and no ready building give
            // _count 3 and _state 1, which shows RewardBG with 3.
            _count = 0;
            _state = -1;
            if (_buildSlotReady)
            {
                _count++;
                _state = 2;
            }
            if (readyToClaim.Count > 0)
            {
                _count += readyToClaim.Count;
                _state = 1;
            }
            if (_buildingReady)
            {
                _count++;
                _state = 0;
            }
            if (TargetObject == null)
            {
                return;
            }
            // If any of the four objects is unassigned, the badge is left exactly as it was,
            // neither hidden nor shown.
            if (TargetObject == null || ReadyBuildingBG == null || ReadySlotBuildBG == null|| RewardBG == null)
            {
                return;
            }
            if (TargetObject != null)
            {
                // Everything is hidden first, so a state of -1 leaves the badge off and at most
                // one background is active.
                TargetObject.SetActive(false);    
            }
            if (ReadyBuildingBG != null)
            {
                ReadyBuildingBG.SetActive(false);
            }
            if (ReadySlotBuildBG != null)
            {
                ReadySlotBuildBG.SetActive(false);   
            }
            if (RewardBG != null)
            {
                RewardBG.SetActive(false);      
            }
           
            switch (_state)
            {
                case 0:
                    ShowHint(ReadyBuildingBG);
                    break;
                case 1:
                    ShowHint(RewardBG);
                    break;
                case 2:
                    ShowHint(ReadySlotBuildBG);
                    break;
                default:
                    break;
            }
        }

        [ContextMenu("Check")]
        void CheckData()
        {
            _buildSlotReady = !IsRunningTimer();
            if (QUAROVIOTimerManager.StadiumDailyRewardTimerRef != null)
                readyToClaim     = QUAROVIOTimerManager.StadiumDailyRewardTimerRef.GetBuildingReadyToClaim();
            // A building is reported ready only when no stadium timer is running and a building is
            // marked in progress.
            _buildingReady  = _buildSlotReady && GlobalData.BuildingsData.BuildingInProgress;
            ActualizeTargetObject();
        }

        void ShowHint(GameObject bg)
        {
            if(TargetObject != null)
                TargetObject.SetActive(true);
            if(bg != null)
                bg.SetActive(true);
            if (number != null)
                number.text = _count.ToString();    
        }
    }
}

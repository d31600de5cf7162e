/*
 * Drives the shop button hint. It counts free rewards that can be claimed and shows that count on
 * the free-reward background, or hides the hint when there are none. SetStatus recomputes
 * everything through ConditionsCheck on enable and again on each signal: free-offer timer expiry,
 * free offer obtained, offer list update, and special-offer timer expiry. All listeners are
 * removed on disable. SetStatus needs all four view references; a missing Hint only logs, while
 * any other missing reference hides Hint and logs.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Timers;
using UnityEngine;
using UnityEngine.UI;
using GameObject = UnityEngine.GameObject;

namespace Assets.Scripts.Graphic.Navigation
{
    public class ShopChangeChecker : MonoBehaviour
    {
        public GameObject Hint;
        public GameObject FreeBG;
        public GameObject OfferBG;

        public Text Number;

        /// <summary>
        /// Number of claimable free rewards, from 0 to 2.
        /// </summary>
        private int _count;
        /// <summary>
        /// -1 means nothing to show and 0 means a free reward is available; SetStatus chooses its
        /// view from this value.
        /// </summary>
        private int _state = -1;

        private void OnEnable()
        {
            SetStatus();

            ConsumedTimersChecker.OnFreeOfferTimerExpired.AddListener(SetStatus);
            FreeOfferTimerController.OnFreeOfferObtained.AddListener(SetStatus);
            Singleton<OfferManager>.Instance.SignalOnUpdateOffers.AddListener(SetStatus);

            // The special-offer timer may not exist yet; it is subscribed only if present at
            // enable time.
            if (OfferManager.SpecialOfferTimerRef != null)
            {
                OfferManager.SpecialOfferTimerRef.OnTimerExpiredSignal.AddListener(SetStatus);
            }
        }

        private void OnDisable()
        {
            ConsumedTimersChecker.OnFreeOfferTimerExpired.RemoveListener(SetStatus);
            FreeOfferTimerController.OnFreeOfferObtained.RemoveListener(SetStatus);

            // The OfferManager instance may be gone during teardown.
            if (Singleton<OfferManager>.Instance != null)
            {
                Singleton<OfferManager>.Instance.SignalOnUpdateOffers.RemoveListener(SetStatus);
            }

            if (OfferManager.SpecialOfferTimerRef != null)
            {
                OfferManager.SpecialOfferTimerRef.OnTimerExpiredSignal.RemoveListener(SetStatus);
            }
        }

        /// <summary>
        /// Example: free-offer timer expired and free card not yet taken gives count 2 and state 0.
        /// Timer running and card already taken gives count 0 and state -1.
        /// </summary>
        private void ConditionsCheck()
        {
            _count = 0;
            _state = -1;

            // A timer that isn't running counts as claimable, the same as one that has expired.
            if (Singleton<TimerManager>.Instance.tm.IsTimerExpired(FreeOfferTimerController.FreeOfferTimerID) ||
                !Singleton<TimerManager>.Instance.tm.IsTimerRunning(FreeOfferTimerController.FreeOfferTimerID))
            {
                _count++;
                _state = 0;
            }
            if (!GlobalData.ApplicationData.FreeCardGot)
            {
                _count++;
                _state = 0;
            }
        }

        /// <summary>
        /// Editor-only debug actions from the component's context menu. They force the named timer
        /// to expire only if it is running.
        /// </summary>
        [ContextMenu("Expire freechest1 ")]
        void ExpireTimersFreeChest1()
        {
            Singleton<TimerManager>.Instance.tm.SetExpiredIfRunning(FreeChestTimer.Timer1ID);
        }

        [ContextMenu("Expire freeoffer ")]
        void ExpireTimersFreeOffer()
        {
            Singleton<TimerManager>.Instance.tm.SetExpiredIfRunning(FreeOfferTimerController.FreeOfferTimerID);
        }

        private void SetStatus()
        {
            ConditionsCheck();

            if (Hint == null)
            {
                Debug.LogError("Hint object not set.");
                return;
            }

            if (OfferBG == null)
            {
                Hint.SetActive(false);
                Debug.LogError("OfferBG object not set.");
                return;
            }

            if (FreeBG == null)
            {
                Hint.SetActive(false);
                Debug.LogError("FreeBG object not set.");
                return;
            }

            if (Number == null)
            {
                Hint.SetActive(false);
                Debug.LogError("Number object not set.");
                return;
            }

            // The badge number is set only in the visible cases; the hidden case leaves the old
            // text in place.
            switch (_state)
            {
                case 0:
                    Hint.SetActive(true);

                    FreeBG.SetActive(true);
                    OfferBG.SetActive(false);

                    Number.text = _count.ToString();

                    break;
                case 1:
                    Hint.SetActive(true);

                    OfferBG.SetActive(true);
                    FreeBG.SetActive(false);

                    Number.text = _count.ToString();
                    break;
                default:
                    Hint.SetActive(false);
                    break;
            }

            ConditionsCheck();
        }
    }
}

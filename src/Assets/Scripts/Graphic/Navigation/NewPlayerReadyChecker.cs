/*
 * Shows TargetObject as a badge that mirrors HintsData.NewPlayerInCollection. It caches the flag
 * on enable, follows OnNewPlayerSignal while enabled, and hides the badge whenever the album
 * screen becomes current. The screen listener is added in Start and removed in OnDestroy, so it
 * also runs while the component is disabled. The new-player signal is heard only while enabled.
 */
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data;
using UnityEngine;
using static Assets.Scripts.Core.Game;

namespace Assets.Scripts.Graphic.Navigation
{
    public class NewPlayerReadyChecker : MonoBehaviour
    {
        public GameObject TargetObject;

        /// <summary>
        /// Last known value of the new-player flag. Screen changes reuse it instead of reading
        /// GlobalData again.
        /// </summary>
        private bool _newPlayerInCollection;

        void Start()
        {
            ScreenMgr.OnScreenChangedSignal.AddListener(OnScreenChanged);
        }

        private void OnEnable()
        {
            // Re-reads the flag because signals sent while disabled were missed.
            _newPlayerInCollection = GlobalData.HintsData.NewPlayerInCollection;

            GlobalData.HintsData.OnNewPlayerSignal.AddListener(SetNewPlayerInCollection);
        }

        private void OnDisable()
        {
            GlobalData.HintsData.OnNewPlayerSignal.RemoveListener(SetNewPlayerInCollection);
        }

        private void OnDestroy()
        {
            // ScreenMgr may already be gone during teardown, so removing the listener is guarded.
            if (ScreenMgr != null)
            {
                ScreenMgr.OnScreenChangedSignal.RemoveListener(OnScreenChanged);
            }
        }

        /// <summary>
        /// The album screen always hides the badge. Any other screen restores it from the cached
        /// flag, which is whatever was last read or signalled.
        /// </summary>
        private void OnScreenChanged(string screenID)
        {
            if (screenID == ScreenIDs.ALBUM_SCREEN)
            {
                if (TargetObject != null)
                {
                    TargetObject.SetActive(false);
                }
            }
            else if (TargetObject != null)
            {
                TargetObject.SetActive(_newPlayerInCollection);
            }

        }

        /// <summary>
        /// Updates the cache and the badge at once, so the badge reacts even without a screen
        /// change.
        /// </summary>
        private void SetNewPlayerInCollection(bool value)
        {
            _newPlayerInCollection = value;

            if (TargetObject != null)
            {
                TargetObject.SetActive(_newPlayerInCollection);
            }
        }
    }
}

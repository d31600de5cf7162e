/*
 * Mirrors the local player's PlayFab name into a text field, refreshing it on enable and whenever
 * the PlayFab manager signals that player info has loaded.
 */
using Assets.Scripts.Core;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Playfab;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.HUD
{
    public class NameDisplayPlayer : MonoBehaviour
    {
        public Text NameText;
        /// <summary>
        /// Tracks whether UpdateName is currently registered, so enabling and disabling never add
        /// or remove the listener twice.
        /// </summary>
        private bool _bListenerRegistered;

        private void OnEnable()
        {
            // Sets the text before subscribing so the field is filled even if the load signal has
            // already fired.
            UpdateName();
            Subscribe();
        }

        private void OnDisable()
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            if (_bListenerRegistered) return;
            _bListenerRegistered = true;
            PlayfabManager.Instance.SignalOnPlayerInfoLoaded.AddListener(UpdateName);
        }

        private void Unsubscribe()
        {
            if (!_bListenerRegistered) return;
            _bListenerRegistered = false;
            // A missing manager instance is tolerated here; the flag is still cleared.
            if (PlayfabManager.Instance != null)
                PlayfabManager.Instance.SignalOnPlayerInfoLoaded.RemoveListener(UpdateName);
        }

        private void UpdateName()
        {
            NameText.text = PlayfabManager.Instance.PlayerName;
        }
    }
}

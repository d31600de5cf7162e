/*
 * The game's link to the backend. It logs the player in as soon as it wakes (a custom id taken
 * from the device, with the account created on the first start); the boot loader waits while
 * IsLoading and shows LoadingProgress. A failed login also ends the loading, so the game starts
 * without the backend.
 */
using Assets.Scripts.Core;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace Assets.Scripts.Playfab
{
    public class PlayfabManager : Singleton<PlayfabManager>
    {
        private bool _isLoading;
        private float _loadingProgress;

        public bool IsLoading { get { return _isLoading; } }
        public float LoadingProgress { get { return _loadingProgress; } }

        protected override void Initialize()
        {
            base.Initialize();
            Login();
        }

        private void Login()
        {
            _isLoading = true;
            _loadingProgress = 0f;

            var request = new LoginWithCustomIDRequest
            {
                TitleId = PlayFabSettings.TitleId,
                CustomId = PlayFabSettings.DeviceUniqueIdentifier,
                CreateAccount = true
            };
            PlayFabClientAPI.LoginWithCustomID(request, OnLoginSuccess, OnApiError);
        }

        private void OnLoginSuccess(LoginResult result)
        {
            Debug.LogFormat("PlayfabManager: logged in as {0}{1}", result.PlayFabId, result.NewlyCreated ? " (new account)" : "");
            FinishLoading();
        }

        public void OnApiError(PlayFabError error)
        {
            Debug.LogError("PlayfabManager: " + error.GenerateErrorReport());
            if (_isLoading)
            {
                FinishLoading();
            }
        }

        private void FinishLoading()
        {
            _loadingProgress = 1f;
            _isLoading = false;
        }
    }
}

/*
 * Names each kind of window; WindowManager matches it against each WindowPrefabLink's Type to find
 * the prefab, and keys its stored instances by it.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    /// <summary>
    /// Unity stores enum fields as their integers, so renumbering a value changes which window
    /// existing assets and links refer to.
    /// </summary>
    public enum WindowID : int
    {
        /// <summary>
        /// Zero is the value of an unset field; unless a prefab link uses it, opening it logs an
        /// error and returns null.
        /// </summary>
        NotImplemented = 0,
        BeforeLevelChampionship = 1,
        ChangeNameWindow = 2,
        ConfirmationWindow = 3,
        ControlsWindow = 4,
        CreditsWindow = 5,
        CrossPromoWindow = 6,
        DailyRewardWindow = 7,
        FriendMenuWindow = 8,
        GlobalSettingsWindow = 9,
        LanguageWindow = 10,
        LeaderboardWindow = 11,
        LeaguesWindow = 12,
        LevelSettingsWindow = 13,
        MatchHistoryWindow = 14,
        PiggyBankWindow = 15,
        PlayerLevelUpWindow = 16,
        PlayerOffer = 17,
        PlayfabRelinkFacebookWindow = 18,
        ProfileWindow = 19,
        PurchaseOfferPopUp = 20,
        QuestsWindow = 21,
        ShopWindow = 22,
        SpecialOfferWindow = 23,
        TutorialMainWindow = 24,
        UpgradeWindow = 25,
        w_NetworkErrorPopUp = 26,
        PlayfabChooseLoginWindow = 27,
        BuildingPopupWindow = 28
    }
}

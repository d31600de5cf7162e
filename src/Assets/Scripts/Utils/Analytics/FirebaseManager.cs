/*
 * The offer, shop and purchase events of the Firebase helpers (the other helpers are in
 * Utils/Firebase/FirebaseManager.cs): each sends one Firebase event named by the fields below.
 */
using Firebase.Analytics;

namespace Assets.Scripts.Utils.Analytics
{
    public static partial class FirebaseManager
    {
        public static string EventSpecialOfferShown = "special_offer_shown";
        public static string EventSpecialOfferBought = "special_offer_bought";
        public static string EventShopScreenShown = "shop_screen_shown";

        public enum ActionContext
        {
            ChestWoodenGift,
            ChestSilverGift,
            ChestGoldGift,
            ChestDiamondGift
        }

        // How the player paid to skip an upgrade's wait (FirebaseQueryController.LogPlayerSpeedUpUpgrade).
        public enum SkipPayment
        {
        }

        public static void LogSpecialOfferShow(string offerId)
        {
            FirebaseAnalytics.LogEvent(EventSpecialOfferShown, FirebaseAnalytics.ParameterItemId, offerId);
        }

        public static void LogSpecialOfferBought(string offerId)
        {
            FirebaseAnalytics.LogEvent(EventSpecialOfferBought, FirebaseAnalytics.ParameterItemId, offerId);
        }

        public static void LogRealMoneyPurchase(string productId)
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase, FirebaseAnalytics.ParameterItemId, productId);
        }

        public static void LogShopScreenShow(string tab, string screenId)
        {
            Parameter[] logParameters = {
                new Parameter("tab", tab),
                new Parameter("screen", screenId)
            };
            FirebaseAnalytics.LogEvent(EventShopScreenShown, logParameters);
        }
    }
}

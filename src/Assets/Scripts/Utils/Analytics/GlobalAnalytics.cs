/*
 * The one place the game reports to analytics: every call becomes a Firebase event (through
 * FirebaseManager where it has the event already). Texts and numbers are passed on as the callers
 * give them.
 */
using System.Collections.Generic;
using System.Globalization;
using Firebase.Analytics;

namespace Assets.Scripts.Utils.Analytics
{
    public static class GlobalAnalytics
    {
        /// <summary>
        /// These are the names of the custom events logged below. The tutorial-begin, spend and
        /// screen reports use Firebase's own names instead, and the watched-video event takes its
        /// name from FirebaseManager.
        /// </summary>
        public static string EventTutorialStep = "tutorial_step";
        public static string EventOfferInteraction = "offer_interaction";
        public static string EventVideoAdClicked = "video_ad_clicked";
        public static string EventReward = "reward_received";
        public static string EventRealPayment = "real_payment";
        public static string EventFakePayment = "fake_payment";
        public static string EventInterstitialShown = "interstitial_shown";

        public static void LogNewScreen(string screenName, PuppetScreenClass screenClass)
        {
            // Uses Firebase's current-screen call rather than an event, and sends the enum
            // member's name as the screen class, e.g. PuppetScreenClass.Menu is sent as "Menu".
            FirebaseAnalytics.SetCurrentScreen(screenName, screenClass.ToString());
        }

        public static void LogTutorialStart(string step, int stepNumber)
        {
            // The first step goes to Firebase's predefined tutorial-begin event. Later steps use
            // EventTutorialStep, with the same step and step_number parameters.
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin, new Parameter("step", step), new Parameter("step_number", stepNumber));
        }

        public static void LogTutorialStep(string step, int stepNumber)
        {
            FirebaseAnalytics.LogEvent(EventTutorialStep, new Parameter("step", step), new Parameter("step_number", stepNumber));
        }

        /// <summary>
        /// Sends eight parameters per event, and priceUsd is logged as a whole number.
        /// </summary>
        public static void LogOfferInteraction(string placement, string action, string offerType, string offerId, int priceUsd, int param1, int param2, bool param3 = false)
        {
            // param3 is sent as the text "True" or "False", produced by bool.ToString, while the
            // other number parameters are sent as ints.
            Parameter[] logParameters = {
                new Parameter("placement", placement),
                new Parameter("action", action),
                new Parameter("offer_type", offerType),
                new Parameter(FirebaseAnalytics.ParameterItemId, offerId),
                new Parameter("price_usd", priceUsd),
                new Parameter("param1", param1),
                new Parameter("param2", param2),
                new Parameter("param3", param3.ToString())
            };
            FirebaseAnalytics.LogEvent(EventOfferInteraction, logParameters);
        }

        public static void LogVideoAdClicked(VideoAdWatchContext context, int progress, int maxProgress, string item, int amount)
        {
            // Clicked and watched video ads share one parameter list built by VideoAdParameters
            // and differ only in the event name.
            FirebaseAnalytics.LogEvent(EventVideoAdClicked, VideoAdParameters(context, progress, maxProgress, item, amount));
        }

        public static void LogVideoAdWatch(VideoAdWatchContext context, int progress, int maxProgress, string item, int amount)
        {
            FirebaseAnalytics.LogEvent(FirebaseManager.EventVideoAdWatchName, VideoAdParameters(context, progress, maxProgress, item, amount));
        }

        public static void LogVirtualCurrencySpend(string context, string itemName, string placement, string currencyName, int amount)
        {
            Parameter[] logParameters = {
                new Parameter("context", context),
                new Parameter(FirebaseAnalytics.ParameterItemName, itemName),
                new Parameter("placement", placement),
                new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, currencyName),
                new Parameter(FirebaseAnalytics.ParameterValue, amount)
            };
            // Uses Firebase's predefined spend-virtual-currency event with its standard item-name,
            // currency-name and value keys, and adds context and placement as custom keys.
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSpendVirtualCurrency, logParameters);
        }

        public static void LogCardPurchase(string card, int price)
        {
            // Card purchases, piggy bank opens, revenge clicks, rank ups and used cards are handed
            // to FirebaseManager's helpers rather than logged here.
            FirebaseManager.LogCardPurchase(card, price);
        }

        public static void LogReward(string rewardType, string item, int amount, string context)
        {
            Parameter[] logParameters = {
                new Parameter("type", rewardType),
                new Parameter(FirebaseAnalytics.ParameterItemName, item),
                new Parameter(FirebaseAnalytics.ParameterValue, amount),
                new Parameter("context", context)
            };
            FirebaseAnalytics.LogEvent(EventReward, logParameters);
        }

        public static void LogRealPayment(string placement, string productType, string productId, int quantity, int price, string currency)
        {
            // Real and fake payments share PaymentParameters, so their six keys match, and the
            // fake event adds one more.
            FirebaseAnalytics.LogEvent(EventRealPayment, PaymentParameters(placement, productType, productId, quantity, price, currency));
        }

        // A payment the store reported but the validation refused.
        public static void LogFakePayment(string placement, string error, string productType, string productId, int quantity, int price, string currency)
        {
            // The array is copied into a list only so the error text can be appended. The result
            // is seven parameters: placement, type, item id, quantity, price, currency, then
            // error.
            var logParameters = new List<Parameter>(PaymentParameters(placement, productType, productId, quantity, price, currency));
            logParameters.Add(new Parameter("error", error));
            FirebaseAnalytics.LogEvent(EventFakePayment, logParameters.ToArray());
        }

        public static void LogPiggyBankOpen(int moneyInPiggy, bool freeOpen)
        {
            FirebaseManager.LogPiggyBankOpen(moneyInPiggy, freeOpen);
        }

        public static void LogRevengeClick(long price)
        {
            FirebaseManager.LogRevengeClick(price);
        }

        public static void LogInterstitialShown(string source)
        {
            // Sends one custom parameter named source, through the single-parameter LogEvent
            // overload.
            FirebaseAnalytics.LogEvent(EventInterstitialShown, "source", source);
        }

        public static void LogRankUp(int level)
        {
            // The invariant culture keeps the level as plain digits, so 12 becomes "12" whatever
            // the device's regional settings.
            FirebaseManager.LogPlayerLevelUp(level.ToString(CultureInfo.InvariantCulture));
        }

        public static void LogPlayerUsedCards(string cardName)
        {
            FirebaseManager.LogPlayerUsedCards(cardName);
        }

        private static Parameter[] VideoAdParameters(VideoAdWatchContext context, int progress, int maxProgress, string item, int amount)
        {
            // context is sent as the enum member's name, e.g. VideoAdWatchContext.PiggyFeed as
            // "PiggyFeed". item and amount use Firebase's item-name and value keys.
            return new[] {
                new Parameter("context", context.ToString()),
                new Parameter("progress", progress),
                new Parameter("max_progress", maxProgress),
                new Parameter(FirebaseAnalytics.ParameterItemName, item),
                new Parameter(FirebaseAnalytics.ParameterValue, amount)
            };
        }

        private static Parameter[] PaymentParameters(string placement, string productType, string productId, int quantity, int price, string currency)
        {
            // price is an int and currency is free text, and both are passed on as given. A new
            // array is built on every call.
            return new[] {
                new Parameter("placement", placement),
                new Parameter("type", productType),
                new Parameter(FirebaseAnalytics.ParameterItemId, productId),
                new Parameter(FirebaseAnalytics.ParameterQuantity, quantity),
                new Parameter(FirebaseAnalytics.ParameterPrice, price),
                new Parameter(FirebaseAnalytics.ParameterCurrency, currency)
            };
        }
    }
}

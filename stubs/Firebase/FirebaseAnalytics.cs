// Stand-in for the Firebase Analytics SDK: nothing is sent anywhere; every event is recorded locally, one line per
// event ("name key=value key=value"), in firebase-analytics.log under Application.persistentDataPath.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string Name;
        internal readonly string Value;

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
            : this(parameterName, parameterValue.ToString(CultureInfo.InvariantCulture))
        {
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";
        public const string EventSpendVirtualCurrency = "spend_virtual_currency";
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventEcommercePurchase = "ecommerce_purchase";
        public const string EventScreenView = "screen_view";
        public const string ParameterLevel = "level";
        public const string ParameterCharacter = "character";
        public const string ParameterItemName = "item_name";
        public const string ParameterItemId = "item_id";
        public const string ParameterVirtualCurrencyName = "virtual_currency_name";
        public const string ParameterValue = "value";
        public const string ParameterPrice = "price";
        public const string ParameterCurrency = "currency";
        public const string ParameterQuantity = "quantity";
        public const string ParameterScreenName = "screen_name";
        public const string ParameterScreenClass = "screen_class";

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            LogEvent(EventScreenView, new Parameter(ParameterScreenName, screenName), new Parameter(ParameterScreenClass, screenClass));
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            // Names and values are written exactly as given. Firebase Analytics itself limits
            // event and parameter names to 40 characters and parameter values to 100, and this
            // stub checks neither.
            string line = string.Join(" ", new[] { name }.Concat(parameters.Select(p => p.Name + "=" + p.Value)));
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "firebase-analytics.log"), line + "\n");
        }
    }
}

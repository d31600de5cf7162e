/*
 * Sends gameplay events to Firebase Analytics through static helpers that each build the
 * parameters for one kind of event. Most helpers use a custom event name from the fields below,
 * while level-ups, currency spending and screen tracking use Firebase's own event and parameter
 * names. Enum values are logged as their member names, so the enums define the strings that show
 * up in analytics.
 */
using Firebase.Analytics;
using static Assets.Scripts.Core.Dough.CurrencyID;
using Assets.Scripts.Core.Dough;

namespace Assets.Scripts.Utils.Analytics
{
	public static partial class FirebaseManager
	{
		//Common text items
		public static string EventVideoAdWatchName = "video_ad_watched";
		public static string EventPiggyBankOpened = "piggy_bank_opened";
		public static string EventTutorialProgress = "tutorial_progress";
		public static string EventPlayerMatchesPlayed = "matches_played";
		public static string EventRevengeClicked = "revenge_clicked";
		public static string EventUsedCards = "used_cards";
		public static string EventChestOpened = "chest_opened";
		public static string EventCardPurchased = "card_purchased";

		/// <summary>
		/// Renaming a member of these enums changes the logged text, because each value is sent
		/// through ToString.
		/// </summary>
		public enum VideoAdWatchContext
		{
			ChestSpeedUp,
			AfterLevelReward,
			ReviveOffer,
			FreeCoinsDouble
		}

		public enum PuppetScreenClass
		{
			Gameplay,
			Menu
		}

		public enum CurrencySpendContext
		{
			ShopVC,
			ShopChest,
			ShopCard,
			ChestSpeedup,
			PlayerUpgrade,
			ReviveOffer
		}

		public enum TutorialPart
		{
			/// <summary>
			/// Each member is logged under its exact name, for example "_3_firstChestStart".
			/// </summary>
			_1_start,
			_2_afterControls,
			_3_firstChestStart,
			_4_firstChestEnd,
			_5_playerUpgStart,
			_6_playerUpgEnd,
			_7_secondChestStart,
			_8_secondChestEnd,
			Skip
		}

		public static void LogNewScreen(string screenName, PuppetScreenClass screenClass)
		{
			// The screen class is sent as the enum name, either "Gameplay" or "Menu".
			FirebaseAnalytics.SetCurrentScreen(screenName, screenClass.ToString());
		}

		public static void LogPlayerLevelUp(string Level)
        {
			// The standard level-up event is shared with LogCardUpgrade. The character parameter
			// tells the two apart: here it is the fixed "playerlevel", while a card upgrade sends
			// the card name. Here the level is sent as a string, but a card upgrade sends it as an
			// int.
			Parameter[] logParaneters = {
				new Parameter(FirebaseAnalytics.ParameterLevel, Level),
				new Parameter(FirebaseAnalytics.ParameterCharacter, "playerlevel")
			};
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, logParaneters);
		}

		public static void LogVideoAdWatch(VideoAdWatchContext context)
		{
			FirebaseAnalytics.LogEvent(EventVideoAdWatchName, "context", context.ToString());
		}

		public static void LogVirtualCurrencySpend(CurrencySpendContext context, string itemName, CurrencyID currencyId, long amount)
		{
			// The amount goes in the standard value parameter as a long, and the currency is sent
			// as its CurrencyID name.
			Parameter[] logParameters = {
				new Parameter("context", context.ToString()),
				new Parameter(FirebaseAnalytics.ParameterItemName, itemName),
				new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, currencyId.ToString()),
				new Parameter(FirebaseAnalytics.ParameterValue, amount)
			};
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSpendVirtualCurrency, logParameters);
		}

		public static void LogPiggyBankOpen(int moneyInPiggy, bool freeOpen)
		{
			Parameter[] logParameters = {
				new Parameter("moneyInside", moneyInPiggy),
				new Parameter("openedForFree", freeOpen.ToString())
			};
			FirebaseAnalytics.LogEvent(EventPiggyBankOpened, logParameters);
		}

		public static void LogTutorialProgress(TutorialPart tutorialPart)
		{
			FirebaseAnalytics.LogEvent(EventTutorialProgress, "part", tutorialPart.ToString());
		}

		public static void LogMatchesPlayed(int matches)
		{
			FirebaseAnalytics.LogEvent(EventPlayerMatchesPlayed, "count", matches);
		}

		public static void LogRevengeClick(long price)
		{
			FirebaseAnalytics.LogEvent(EventRevengeClicked, "price", price);
		}

		public static void LogOpenedChests(string name)
		{
			FirebaseAnalytics.LogEvent(EventChestOpened, "name", name);
		}

		public static void LogPlayerUsedCards(string name)
		{
			FirebaseAnalytics.LogEvent(EventUsedCards, "name", name);
		}

		public static void LogCardUpgrade(string card, int newLevel)
		{
			// Sharing the standard level-up event with LogPlayerLevelUp means player and card
			// upgrades are counted together unless they are split by character.
			Parameter[] logParaneters = {
				new Parameter(FirebaseAnalytics.ParameterLevel, newLevel),
				new Parameter(FirebaseAnalytics.ParameterCharacter, card)
			};
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, logParaneters);
		}

		public static void LogCardPurchase(string card, int price)
		{
			Parameter[] logParaneters = {
				new Parameter(FirebaseAnalytics.ParameterCharacter, card),
				new Parameter(FirebaseAnalytics.ParameterPrice, price)
			};
			FirebaseAnalytics.LogEvent(EventCardPurchased, logParaneters);
		}
	}
}

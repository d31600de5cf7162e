/*
 * Holds analytics event names, context enums and static logging entry points for tutorial
 * progress, matches, upgrades, currency spending and briefcases. Event names are plain static
 * strings shared by all callers, so each event is spelled one way. The enums name game situations,
 * such as where a video ad was watched or where currency was spent, so callers can pass them as
 * values. Nothing here keeps state beyond these static fields.
 */
using UnityEngine;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Reward;
using Assets.Scripts.SoccerMatchManager;
using I2.Loc;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Utils.Firebase
{
    public static class FirebaseQueryController
    {
        public static void LogTutorialStart()
        {
        }

        public static void LogTutorialEnd()
        {
        }

        public static void LogTutorialStep(int step)
        {
        }

        /// <summary>
        /// These are static fields rather than constants, so they can be reassigned at runtime; the
        /// three ending in an underscore read as prefixes rather than complete event names.
        /// </summary>
        public static string TutorialStepBaseString = "tutorial_step_";
        public static string MatchStartBaseString = "match_start_";
        public static string MatchEndBaseString = "match_end_";
        public static string SkipPlayerUpgradeString = "player_upgrade_speeded_up";
        public static string BriefcaseOpenedString = "briefcase_opened";
        public static string BriefcasePurchasedString = "briefcase_purchased";

        public static void LogMatchStart(int level, string character, int numOfStars, bool replayed)
        {
        }

        public static void LogMatchEnd(int level, string character, int numOfStars, int goalsOpponent, int goalsPlayer, bool replayed, MatchManager.Result matchResult)
        {
        }
        
        public static void LogPlayerUpgrade(int quality, string character, int price)
        {
        }

        public static void LogPlayerSpeedUpUpgrade(string character, int remainingSeconds, FirebaseManager.SkipPayment paymentType, int price = 1)
        {
        }

        public static void LogVirtualCurrencyUsage(string itemName, string currencyName, int value)
        {
        }

        public static void LogBriefcaseOpened(string briefcaseName)
        {
        }

        public static void LogBriefcasePurchased(string briefcaseName, string currencyName, int price)
        {
        }
    }

    public static class FirebaseManager2
    {
        /// <summary>
        /// Event names kept in one place so every sender uses the same string.
        /// </summary>
        public static string EventVideoAdWatchName = "video_ad_watched";
        public static string EventPiggyBankOpened = "piggy_bank_opened";
        public static string EventTutorialProgress = "tutorial_progress_v2";
        public static string EventPlayerMatchesPlayed = "matches_played";
        public static string EventMatchEnded = "match_ended";
        public static string EventRevengeClicked = "revenge_clicked";
        public static string EventUsedCards = "used_cards";
        public static string EventChestOpened = "chest_opened";
        public static string EventCardPurchased = "card_purchased";
        public static string EventTournamentPayment = "tournament_payment";
        public static string EventTournamentMatch = "tournament_match_ended";
        public static string EventPromoCodeReward = "promo_code_inserted";

        /// <summary>
        /// The members take the default values 0 to 6 in declaration order, so reordering them
        /// changes any number that is stored or sent.
        /// </summary>
        public enum VideoAdWatchContext
        {
            ChestSpeedUp,
            AfterLevelReward,
            ReviveOffer,
            FreeCoinsDouble,
            FreeCommonCard,
            FreeRareCard,
            PiggyFeed,
        }

        /// <summary>
        /// Tutorial steps numbered 0 to 25 with no gaps. The explicit values pin each step's
        /// number, and the digit prefix in each name groups steps by stage. _7b_nameDialogSkipped
        /// is the alternative to the naming steps.
        /// </summary>
        public enum TutorialPart
        {
            _1_1_match1Start = 0,
            _1_2_pressedRight = 1,
            _1_3_pressedLeft = 2,
            _1_4_pressedUp = 3,
            _1_5_pressedKick = 4,
            _1_6_match1Won = 5,
            _2_1_match2Start = 6,
            _2_2_match2Won = 7,
            _2_3_match2Continue = 8,
            _3_1_chest1Start = 9,
            _3_2_chest1End = 10,
            _4_1_playerUpgStart = 11,
            _4_2_playerUpgEnd = 12,
            _5_1_match3Start = 13,
            _5_2_match3Won = 14,
            _5_3_match3Continue = 15,
            _6_1_chest2Start = 16,
            _6_2_chest2End = 17,
            _7_1_nameDialogOpened = 18,
            _7_2_submittedName = 19,
            _7_3_nameValid = 20,
            _7_4_nameAvailable = 21,
            _7b_nameDialogSkipped = 22,
            Skip = 23,
            TutCrashedAlbum = 24,
            TutCrashedChest = 25,
        }
        /// <summary>
        /// Default-numbered 0 to 5 in declaration order.
        /// </summary>
        public enum CurrencySpendContext
        {
            ShopVC,
            ShopChest,
            ShopCard,
            ChestSpeedup,
            PlayerUpgrade,
            ReviveOffer
        }
        public enum PuppetScreenClass
        {
            Gameplay,
            Menu,
        }
    }
}

/*
 * Renders one match-history row and handles its two buttons. Initialize fills in names, crowns,
 * flags, the victory or defeat score and the revenge cost, and it stores the opponent's id, name
 * and country and the match id for later clicks. Clicking the row opens the friend menu window for
 * the opponent. Clicking revenge spends the stored coin amount and asks PlayfabManager for the
 * opponent team and to mark the match revenged. It then logs analytics, closes all windows and
 * starts a multiplayer match, changing to the multiplayer screen first when needed.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using static Assets.Scripts.Core.Game;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Playfab;
using Assets.Scripts.Screens.MultiplayerScreen;
using Assets.Scripts.UI;
using Assets.Scripts.Utils.Analytics;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.Historyboard
{
    public class HistoryboardEntryDisplay : MonoBehaviour
    {
        public Image PositionBg;
        public Text FirstNameText;
        public Text SecondNameText;
        public Image Background;
        public Button ClickButton;
        public Button RevengeButton;
        public ValueDisplay Victory;
        public ValueDisplay Defeat;
        public Text CrownsNumber;
        public Text RevengeNumber;
        public Image FirstFlag;
        public Text FirstFlagText;
        public Image SecondFlag;
        public Text SecondFlagText;

        /// <summary>
        /// Revenge cost set in Initialize and spent by OnRevClicked: coins equal to the current
        /// season's index from SeasonIDs.getIndex.
        /// </summary>
        private CurrencyAmount revcoins;
        private string _opponentName;
        private string _playfabID;
        private int _id;
        private string _country;
        private const int RevengeMULT = 1;

        public void Initialize(string firstname, string secondname, string score, int crowns, string opponentID, string opponentname, bool revenge, int id, string country, bool initiator,Sprite positionBg = null, int UpdatePosition = 0)
        {
            // Positive crowns mean a win: 5 shows "+5" in green, 0 shows "0" in red, and -3 shows
            // "-3" in red.
            bool victory = false;
            if (crowns > 0) { victory = true; }
            FirstNameText.text = firstname.ToString();
            SecondNameText.text = secondname.ToString();
            CrownsNumber.text = (crowns > 0 ? "+" : string.Empty) + crowns.ToString();
            CrownsNumber.color = victory ? Color.green : Color.red;
            _playfabID = opponentID;
            _opponentName = opponentname.ToString();
            _id = id;
            _country = country;
            // Flags load from Resources as Flags/Flag_ followed by a country code. The opponent's
            // flag goes second when the player initiated and first otherwise.
            Sprite opponentFlag = Resources.Load<Sprite>("Flags/Flag_" + country);
            Sprite playerFlag = Resources.Load<Sprite>("Flags/Flag_" + MultiplayerData.PlayerCountry);
            if (opponentFlag != null)
            {
                if (initiator)
                {
                    SecondFlag.sprite = opponentFlag;
                }
                else
                {
                    FirstFlag.sprite = opponentFlag;
                }
                    
            }
            else
            {
                // Without a sprite, the country code is written into that flag's text instead.
                if (initiator)
                {
                    SecondFlagText.text = country;
                }
                else
                {
                    FirstFlagText.text = country;
                }
                    
            }
            // The player's flag takes the side the opponent's did not, using
            // MultiplayerData.PlayerCountry.
            if (playerFlag != null)
            {
                if (initiator)
                {
                    FirstFlag.sprite = playerFlag;
                }
                else
                {
                    SecondFlag.sprite = playerFlag;
                }
            }
            else
            {
                if (initiator)
                {
                    FirstFlagText.text = MultiplayerData.PlayerCountry;
                }
                else
                {
                    SecondFlagText.text = MultiplayerData.PlayerCountry;
                }
            }
            // A win hides revenge. A defeat shows it only when revenge is false, so a match
            // already revenged offers no second one.
            if (victory)
            {
                Victory.gameObject.SetActive(true);
                Victory.AmountText.text = score;
                RevengeButton.gameObject.SetActive(false);
            }
            else
            {
                Defeat.gameObject.SetActive(true);
                Defeat.AmountText.text = score;
                if (revenge)
                {
                    RevengeButton.gameObject.SetActive(false);
                }
                else
                {
                    RevengeButton.gameObject.SetActive(true);
                }
            }
            // The revenge price depends on the current season from MultiplayerLeaguesManager and
            // is read at initialization, not at click time.
            string currentSeason, currentLeague;
            MultiplayerLeaguesManager.Instance.GetCurrentMatch(out currentSeason, out currentLeague);
            revcoins = new CurrencyAmount(CurrencyID.Coins, SeasonIDs.getIndex(currentSeason));
            RevengeNumber.text = (revcoins.Value).ToString();
        }

        private void OnEnable()
        {
            if (ClickButton != null)
            {
                ClickButton.onClick.AddListener(OnClicked);
            }
            if (RevengeButton != null)
            {
                RevengeButton.onClick.AddListener(OnRevClicked);
            }
        }

        private void OnDisable()
        {
            if (ClickButton != null)
            {
                ClickButton.onClick.RemoveListener(OnClicked);
            }
            if (RevengeButton != null)
            {
                RevengeButton.onClick.RemoveListener(OnRevClicked);
            }
        }

        /// <summary>
        /// The friend menu receives the opponent's ID, Name and Country as a string dictionary.
        /// </summary>
        private void OnClicked()
        {
            WindowID context = WindowID.FriendMenuWindow;
            Dictionary<string, string> args = new Dictionary<string, string>();

            args.Add("ID", _playfabID);
            args.Add("Name", _opponentName);
            args.Add("Country", _country);

            Singleton<WindowManager>.Instance.OpenWindow(context, null, args);
        }

        private void OnRevClicked()
        {
            Currency.Instance.SpendCurrencyLocal(revcoins);
            Singleton<PlayfabManager>.Instance.GetOpponentTeam(_playfabID);
            Singleton<PlayfabManager>.Instance.updateRevenge(_id, _playfabID);
            GlobalAnalytics.LogRevengeClick(revcoins.Value);
            GlobalAnalytics.LogVirtualCurrencySpend("revenge", "revenge", "HistoryboardEntry", CurrencyUtils.IDToSaveID(revcoins.ID), (int)revcoins.Value);
            WindowMgr.CloseAllWindows();
            // Away from the multiplayer screen the start is deferred. The one-shot handler is
            // registered before ChangeScreen so it is in place even if the screen-changed signal
            // fires during that call.
            if (ScreenMgr.CurrentScreenID != ScreenIDs.MULTIPLAYER_SCREEN.ToString())
            {
                ScreenMgr.OnScreenChangedSignal.AddOnce(screen => StartRevengeMatch());
                ScreenMgr.ChangeScreen(ScreenIDs.MULTIPLAYER_SCREEN);
                return;
            }
            StartRevengeMatch();
        }

        /// <summary>
        /// Starts the match through the active MultiplayerScreenController; with any other active
        /// controller only an error is logged and no match starts.
        /// </summary>
        private static void StartRevengeMatch()
        {
            if (ScreenMgr.ActiveSceneController is MultiplayerScreenController)
            {
                MultiplayerScreenController mp = ScreenMgr.ActiveSceneController as MultiplayerScreenController;
                mp.OnStartMatchClicked();
            }
            else
            {
                Debug.LogError("MultiplayerScreenController not found!");
            }
        }
    }
}

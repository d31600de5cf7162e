/*
 * Loads and shows another player's or the player's own profile. PrepareToOpenWindow reads ID, Name
 * and Country from the content dictionary into fields. It may prompt for a rename on the own
 * profile, then asks PlayfabManager for the read-only stats. SetPlayerROStats fills the UI from
 * the returned JSON using those same fields, and only then hides the loading popup and shows the
 * stats and player panels. The player-info listener is added only for the own profile and is
 * removed by the close button, when the window is disabled, and before each new open.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Windows.Leagues;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Assets.Scripts.Windows
{
	using ExternalAssets.DorlaVia.View.Window;
	using ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;

	public class PlayerProfileWindowController : PuppetBaseWindowController
	{

		public Button CloseButton;
		public Button ChangeNameButton;


		/// <summary>
		/// These serialized UI references are also exposed through the public properties below.
		/// </summary>
		[SerializeField]
        private Text _playerName;
        [SerializeField]
        private Text _league;
        [SerializeField]
        private Text _crowns;
        
        [SerializeField]
        private Text _crownsDaily;
        [SerializeField]
        private Text _crownsWeekly;
        [SerializeField]
        private Text _crownsMonthly;
        
        [SerializeField]
        private Text _matches;
        [SerializeField]
        private Text _wins;
        [SerializeField]
        private Text _looses;
        [SerializeField]
        private Text _players;
        [SerializeField]
        private Text _xp;
        [SerializeField]
        private Text _level;
        [SerializeField]
        private Image _progress;
        [SerializeField]
        private Image _leagueImage;

        [SerializeField]
        private Image _flag;
        [SerializeField]
        private Text _flagText;

        /// <summary>
        /// Each property returns or replaces the UI component itself. Assigning one changes which
        /// Text or Image is written to; it does not set the shown string.
        /// </summary>
        public Text PlayerName
        {
            get
            {
                return _playerName;
            }

            set
            {
                _playerName = value;
            }
        }

        public Text League
        {
            get
            {
                return _league;
            }

            set
            {
                _league = value;
            }
        }

        public Text Crowns
        {
            get
            {
                return _crowns;
            }

            set
            {
                _crowns = value;
            }
        }

        public Text Matches
        {
            get
            {
                return _matches;
            }

            set
            {
                _matches = value;
            }
        }

        public Text Wins
        {
            get
            {
                return _wins;
            }

            set
            {
                _wins = value;
            }
        }

        public Text Looses
        {
            get
            {
                return _looses;
            }

            set
            {
                _looses = value;
            }
        }

        public Text Players
        {
            get
            {
                return _players;
            }

            set
            {
                _players = value;
            }
        }

        public Text XP
        {
            get
            {
                return _xp;
            }

            set
            {
                _xp = value;
            }
        }

        public Text Level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
            }
        }

        public Image Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                _progress = value;
            }
        }

        public Image LeagueImage
        {
            get
            {
                return _leagueImage;
            }

            set
            {
                _leagueImage = value;
            }
        }

        public Image Flag
        {
            get
            {
                return _flag;
            }

            set
            {
                _flag = value;
            }
        }

        public Text FlagText
        {
            get
            {
                return _flagText;
            }

            set
            {
                _flagText = value;
            }
        }
		/// <summary>
		/// SetPlayerROStats indexes this list by team position, so it needs at least as many
		/// entries as the returned team has cards.
		/// </summary>
		public List<CardController> slots;
		/// <summary>
		/// Shown in OnEnable and hidden once stats have been applied, when Stats and Player are
		/// also shown.
		/// </summary>
		public GameObject LoadingPopUp;
		public GameObject Stats;
		public GameObject Player;
		/// <summary>
		/// Set in PrepareToOpenWindow and read later by the asynchronous stats callback.
		/// </summary>
		string _playfabID;
		string _playerN;
        string _playerCountry;

        bool _bIsOwnProfile;
        int _statsRequest;

		/// <summary>
		/// Listeners added here are removed in OnDisable, so enabling the window again does not
		/// stack handlers. The loading popup is shown every time the window is enabled.
		/// </summary>
		private void OnEnable()
		{
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OncloseClick);
            }

            if (ChangeNameButton != null)
            {
                ChangeNameButton.onClick.AddListener(OnChangeNameClicked);
            }

            LoadingPopUp.SetActive(true);

            if (_bIsOwnProfile)
            {
                PlayfabManager.Instance.SignalOnPlayerInfoLoaded.AddListener(OnPlayerNameChanged);
            }
        }

        void OnDisable()
        {
            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveListener(OncloseClick);
            }

            if (ChangeNameButton != null)
            {
                ChangeNameButton.onClick.RemoveListener(OnChangeNameClicked);
            }

            if (PlayfabManager.Instance != null)
            {
                PlayfabManager.Instance.SignalOnPlayerInfoLoaded.RemoveListener(OnPlayerNameChanged);
            }
        }

        protected internal override void PrepareToOpenWindow(object content)
		{
            // Content must be a Dictionary<string, string> with the keys ID, Name and Country. A
            // missing key makes the dictionary indexer throw, while a null value leads to the
            // close below.
            Dictionary<string, string> res = (Dictionary<string, string>)content;
            _playfabID = res["ID"];
            _bIsOwnProfile = _playfabID == PlayfabManager.Instance.PlayfabId;
            PlayfabManager.Instance.SignalOnPlayerInfoLoaded.RemoveListener(OnPlayerNameChanged);
            _playerN = res["Name"];
            _playerCountry = res["Country"];

            // If any value is null, the window closes before any stats are requested.
            if (_playfabID == null || _playerN == null || _playerCountry == null)
            {
                CloseWindow();
                return;
            }

            if (_playfabID.Equals(PlayfabManager.Instance.PlayfabId))
			{
                // Keeps the shown name and rename button in sync when player info reloads, for
                // example after a rename.
                PlayfabManager.Instance.SignalOnPlayerInfoLoaded.AddListener(OnPlayerNameChanged);
                // The rename is prompted only after more than three wins while no name has been
                // entered. With MatchesWon 4 and one skip, the window opens. With two skips, only
                // the button is shown.
                if (GlobalData.StatsData.MatchesWon > 3 && !PlayfabManager.Instance.bNameEntered)
                {
                    if (GlobalData.ApplicationData.ChangeNameSkippedTimes < 2)
                    {
                        OpenChangeNameWindow();
                    }
                    else
                    {
                        UpdateChangeNameButtonVisibility();
                    }
                }
            }
            else
			{
                // Renaming is never offered on another player's profile.
                ChangeNameButton.gameObject.SetActive(false);
			}
			// Stats are requested on every path that passes the null check.
			GetValues();
		}

        protected internal override void OnWindowFocusChange(bool hasFocus)
        {
            base.OnWindowFocusChange(hasFocus);
            // Re-evaluates the button whenever this window regains focus, so it hides once a name
            // has been entered.
            if (hasFocus)
            {
                UpdateChangeNameButtonVisibility();
            }
        }

        private void UpdateChangeNameButtonVisibility()
        {
            // Visible only on the own profile while no name has been entered.
            ChangeNameButton.gameObject.SetActive(_bIsOwnProfile && !PlayfabManager.Instance.bNameEntered);
        }

        private void OpenChangeNameWindow()
        {
            WindowManager.Instance.OpenWindow(WindowID.ChangeNameWindow);
        }

        private void OncloseClick()
        {
            // Pairs with the AddListener in PrepareToOpenWindow.
            PlayfabManager.Instance.SignalOnPlayerInfoLoaded.RemoveListener(OnPlayerNameChanged);

            CloseWindow();
        }

        private void OnChangeNameClicked()
        {
            OpenChangeNameWindow();
        }

		private void GetValues()
		{

			// The request is asynchronous. SetPlayerROStats runs when the result arrives and reads
			// the fields set in PrepareToOpenWindow.
			int request = ++_statsRequest;
			PlayfabManager.Instance.LoadPlayerROStats(_playfabID, r =>
			{
				if (this != null && isActiveAndEnabled && request == _statsRequest)
				{
					SetPlayerROStats(r);
				}
			});
		}

        private void OnPlayerNameChanged()
        {
            // Takes the name from the manager rather than from _playerN, so a new name appears at
            // once.
            PlayerName.text = PlayfabManager.Instance.PlayerName;

            UpdateChangeNameButtonVisibility();
        }

		public void SetPlayerROStats(ExecuteCloudScriptResult result)
		{
			PlayFab.Json.JsonObject jsonResult = (PlayFab.Json.JsonObject)result.FunctionResult;
			// On a null result the method returns early, and the loading popup stays visible.
			if (jsonResult == null)
			{
				Debug.LogError("Playfab: SetPlayerROStats() Function result returned null");
				return;
			}

            // Looks up the sprite at the Resources path "Flags/Flag_" plus the country. If it is
            // not found, the country string is shown as text instead.
            Sprite flag = Resources.Load<Sprite>("Flags/Flag_" + _playerCountry);
            if (flag != null)
            {
                Flag.sprite = flag;
            }
            else
            {
                FlagText.text = _playerCountry;
            }

            // XP defaults to 0 when the key is absent.
            int xp = 0;
            if (jsonResult.ContainsKey("XP"))
            {
                xp = Convert.ToInt32(jsonResult["XP"]);
            }

			int level = PlayfabManager.Instance.Player.GetLevelByXP(xp);
			int minXP = PlayfabManager.Instance.Player.GetMinXPAtLevel(level);
			int maxXP = PlayfabManager.Instance.Player.GetMaxXPAtLevel(level);

			int difference = maxXP-minXP;

			// The progress is measured within the current level. With minXP 100, maxXP 250 and xp
			// 160, difference is 150, the text reads "60/150" and the fill is 0.4.
			float fillValue = ((float)(xp-minXP))/((float)difference);

			Level.text = level.ToString();
			XP.text = (xp-minXP).ToString()+"/"+difference.ToString();
            Progress.fillAmount = fillValue;

            // These keys are read without a presence check, unlike XP and the crown counters.
            int wins = Convert.ToInt32(jsonResult["MatchesWon"]);
            int matches = Convert.ToInt32(jsonResult["MatchesPlayed"]);

            Wins.text = wins.ToString();
            Matches.text = matches.ToString();
            // Losses are derived as played minus won. Ten played and six won shows 4.
            Looses.text = (matches-wins).ToString();

            int cardsOwned = Convert.ToInt32(jsonResult["CardsUnlocked"]);
            int playersCount = LeveledCardPresets.Instance.CardDefinitions.Length;

            // Shows owned cards over the total number of card definitions, for example "12/40".
            Players.text = cardsOwned.ToString() + "/" + playersCount;

            int playerPoints = Convert.ToInt32(jsonResult["PlayerPoints"]);

            // The league is picked from the trophy points, and its UniqueID is turned into a
            // season index. The icon lookup below subtracts one from that index.
            int leagueIndex = MultiplayerLeaguesManager.Instance.GetSeasonIndex(LeagueProgressDisplay.GetLeagueByCrowns(playerPoints, 0).UniqueID.Value) + 1;
			League.text = "League " + leagueIndex.ToString();
            Crowns.text = playerPoints.ToString();

            // The name comes from the opening content, not from the stats result.
            PlayerName.text = _playerN;

            // Each crown counter stays 0 when its key is missing.
            int crownsDaily = 0;
            int crownsWeekly = 0;
            int crownsMonthly = 0;
            if (jsonResult.ContainsKey("CrownDaily"))
            {
                crownsDaily = Convert.ToInt32(jsonResult["CrownDaily"]);
            }
            if (jsonResult.ContainsKey("CrownWeekly"))
            {
                crownsWeekly = Convert.ToInt32(jsonResult["CrownWeekly"]);
            }
            if (jsonResult.ContainsKey("CrownMonthly"))
            {
                crownsMonthly = Convert.ToInt32(jsonResult["CrownMonthly"]);
            }

            _crownsDaily.text = crownsDaily.ToString();
            _crownsWeekly.text = crownsWeekly.ToString();
            _crownsMonthly.text = crownsMonthly.ToString();

            // icon
            MultiplayerLeague league = (MultiplayerLeague)MultiplayerLeaguesManager.Instance.GetSeason(leagueIndex - 1);
            if (league != null)
            {
                LeagueImage.sprite = league.LeagueIcon;
            }

            // team and lvls are parallel arrays: lvls[i] is the level of team card i. The loop
            // count follows team, so lvls must be at least as long. Slots beyond the team size are
            // not changed here.
            PlayFab.Json.JsonArray player = (PlayFab.Json.JsonArray)jsonResult["team"];
			PlayFab.Json.JsonArray lvls = (PlayFab.Json.JsonArray)jsonResult["lvls"];

			for(int i = 0;i<player.Count;i++)
			{
				slots[i].gameObject.SetActive(true);
				slots[i].SetAsOpponentCard(Convert.ToInt32(lvls[i]));
				// Converts the card's string name to a CardID before linking it.
				slots[i].LinkCard((CardID)CardIDUtils.ToEnum((string)player[i]));
			}

			// Reached only after every value above has parsed.
			LoadingPopUp.SetActive(false);
			Stats.SetActive(true);
			Player.SetActive(true);
		}
	}
}

/*
 * Fills one leaderboard row and opens that player's profile when it is tapped. The entry overload
 * turns a PlayFab leaderboard entry into a one-based rank, name, stat value, country string and
 * tags. It hands these to the field overload, which writes the texts, flag, background, medal,
 * rank-change badge and tournament crowns. The row keeps the ID, name and country so the click
 * handler can pass them to the profile window. The click listener is attached only while the row
 * is enabled.
 */
namespace Assets.Scripts.Windows.Leaderboard
{
	using System.Collections.Generic;
	using Assets.ExternalAssets.DorlaVia.View.Window;
	using Assets.Scripts.Core;
	using Assets.Scripts.Playfab;
	using Assets.Scripts.UI;
	using PlayFab.ClientModels;
	using UnityEngine;
	using UnityEngine.UI;

	public class LeaderboardEntryDisplay : MonoBehaviour
	{
		public Image PositionBg;

		public Text PositionNumber;

		public Text NameText;

		public Image Background;

		public Text CrownsNumber;

		public Image CrownsImage;

		public Image Country;

		public Text CountryText;

		public Button ClickButton;

		public ValueDisplay UpdateUp;

		public ValueDisplay UpdateDown;

		public GameObject CrownsDaily;

		public GameObject CrownsWeekly;

		public GameObject CrownsMonthly;

		private string _playerName;

		private string _playfabID;

		private string _playerCountry;

		/// <summary>
		/// A null entry returns and leaves the row unchanged. Without a profile, the rank badges
		/// are hidden and the click listener is removed until the next OnEnable, and the display
		/// name is passed as the country value. With a profile, the first location's country code
		/// is used.
		/// </summary>
		public void Initialize(PlayerLeaderboardEntry entry, Color? backgroundColor = null, Sprite positionBg = null, int overridePosition = 0)
		{
			if (entry == null)
			{
				return;
			}
			string text = string.Empty;
			string playerName = string.Empty;
			if (entry.Profile == null)
			{
				if ((bool)this.UpdateUp)
				{
					this.UpdateUp.gameObject.SetActive(value: false);
				}
				if ((bool)this.UpdateDown)
				{
					this.UpdateDown.gameObject.SetActive(value: false);
				}
				this.ClickButton.onClick.RemoveListener(OnClicked);
				text = entry.DisplayName;
				playerName = entry.DisplayName;
			}
			else
			{
				if (entry.Profile.Locations != null && entry.Profile.Locations.Count > 0 && entry.Profile.Locations[0] != null && entry.Profile.Locations[0].CountryCode.HasValue)
				{
					text = entry.Profile.Locations[0].CountryCode.Value.ToString();
				}
				playerName = entry.DisplayName;
			}
			if (entry != null)
			{
				int statValue = entry.StatValue;
				List<TagModel> playerTags = null;
				if (entry.Profile != null)
				{
					playerTags = entry.Profile.Tags;
				}
				this.Initialize(entry.Position + 1, playerName, statValue, entry.PlayFabId, text, backgroundColor, positionBg, overridePosition, playerTags);
			}
			else
			{
				this.Initialize(-1, Singleton<PlayfabManager>.Instance.PlayerName, -1, Singleton<PlayfabManager>.Instance.PlayfabId, "---", backgroundColor, positionBg, overridePosition);
			}
		}

		/// <summary>
		/// A position of 0 or less shows --- as the rank, and a statValue of -1 shows --- as the
		/// stat. The flag is loaded from Resources by appending the country string. If no such
		/// sprite exists, the raw string goes into the country text and the previous sprite stays.
		/// </summary>
		public void Initialize(int position, string playerName, int statValue, string playfabID, string country, Color? backgroundColor = null, Sprite positionBg = null, int overridePosition = 0, List<TagModel> PlayerTags = null)
		{
			this.PositionNumber.text = ((position > 0) ? position.ToString() : "---");
			this.NameText.text = playerName;
			this.CrownsNumber.text = ((statValue != -1) ? statValue.ToString() : "---");
			if (this.Country != null)
			{
				Sprite sprite = Resources.Load<Sprite>("Flags/Flag_" + country);
				if (sprite != null)
				{
					this.Country.sprite = sprite;
				}
				else
				{
					this.CountryText.text = country;
				}
			}
			this._playfabID = playfabID;
			this._playerName = playerName;
			this._playerCountry = country;
			// A null color keeps the background's current color.
			if (backgroundColor.HasValue)
			{
				this.Background.color = backgroundColor.Value;
			}
			if ((bool)this.PositionBg)
			{
				if (positionBg != null)
				{
					this.PositionBg.gameObject.SetActive(value: true);
					this.PositionBg.sprite = positionBg;
				}
				else
				{
					this.PositionBg.gameObject.SetActive(value: false);
				}
			}
			// Both badges are hidden first, so a reused row never keeps an old change. A positive
			// value (the rank number grew) shows on UpdateDown. A negative value shows its
			// magnitude on UpdateUp, so -3 displays 3.
			if (this.UpdateUp != null)
			{
				this.UpdateUp.gameObject.SetActive(value: false);
			}
			if (this.UpdateDown != null)
			{
				this.UpdateDown.gameObject.SetActive(value: false);
			}
			if (overridePosition != 0)
			{
				if (overridePosition > 0)
				{
					if (this.UpdateDown != null)
					{
						this.UpdateDown.UpdateValue(overridePosition);
						this.UpdateDown.gameObject.SetActive(value: true);
					}
				}
				else if (this.UpdateUp != null)
				{
					this.UpdateUp.UpdateValue(Mathf.Abs(overridePosition));
					this.UpdateUp.gameObject.SetActive(value: true);
				}
			}
			// Tags are matched on the text after the last dot, so a value ending in
			// .TournamentWinnerWeekly turns on the weekly crown. Crowns are only switched on here,
			// never off.
			if (PlayerTags == null || PlayerTags.Count <= 0)
			{
				return;
			}
			foreach (TagModel PlayerTag in PlayerTags)
			{
				string[] array = PlayerTag.TagValue.Split('.');
				string b = array[array.Length - 1];
				if (b == "TournamentWinnerDaily" && this.CrownsDaily != null)
				{
					this.CrownsDaily.SetActive(value: true);
				}
				else if (b == "TournamentWinnerWeekly" && this.CrownsWeekly != null)
				{
					this.CrownsWeekly.SetActive(value: true);
				}
				else if (b == "TournamentWinnerMonthly" && this.CrownsMonthly != null)
				{
					this.CrownsMonthly.SetActive(value: true);
				}
			}
		}

		private void OnEnable()
		{
			if (this.ClickButton != null)
			{
				this.ClickButton.onClick.AddListener(OnClicked);
			}
		}

		private void OnDisable()
		{
			if (this.ClickButton != null)
			{
				this.ClickButton.onClick.RemoveListener(OnClicked);
			}
		}

		/// <summary>
		/// Opens the profile window with the stored values under the keys ID, Name and Country.
		/// </summary>
		private void OnClicked()
		{
			WindowManager instance = Singleton<WindowManager>.Instance;
			WindowID wID = WindowID.ProfileWindow;
			Dictionary<string, string> obj = new Dictionary<string, string>
			{
				{
					"ID",
					this._playfabID
				},
				{
					"Name",
					this._playerName
				},
				{
					"Country",
					this._playerCountry
				}
			};
			instance.OpenWindow(wID, null, obj, null, null);
		}

		/// <summary>
		/// A null icon hides the stat image; a row without a stat image ignores the call.
		/// </summary>
		public void SetIcon(Sprite icon)
		{
			if (this.CrownsImage == null)
			{
				return;
			}
			this.CrownsImage.gameObject.SetActive(icon != null);
			this.CrownsImage.sprite = icon;
		}
	}
}

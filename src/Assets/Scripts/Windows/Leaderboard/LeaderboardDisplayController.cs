/*
 * Builds the leaderboard list for whichever board is selected. A tab click sets ShownLeaderboard,
 * which moves the load and own-position listeners to the new board, restyles the tabs and calls
 * InitializeFromLeaderboard. If the board's data is not loaded and recent, the board is asked to
 * fetch from the server and the list stays empty until its load signal re-enters
 * UpdateShownLeaderBoard. Otherwise the player's entry is swapped into its stored position, the
 * title and icon come from the customization list, and a coroutine creates the rows a few per
 * frame. While filling, it records where the player's row sits so the scroll can jump there, and a
 * separate pinned row shows the player's own entry.
 */
namespace Assets.Scripts.Windows.Leaderboard
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Assets.Scripts.Core;
	using Assets.Scripts.Playfab;
	using Assets.Scripts.Playfab.Data;
	using Assets.Scripts.Utils.I2Utils;
	using I2.Loc;
	using PlayFab.ClientModels;
	using UnityEngine;
	using UnityEngine.UI;

	public class LeaderboardDisplayController : MonoBehaviour
	{
		/// <summary>
		/// Inspector pairing of a board type with its title term and stat icon, looked up by board
		/// type in InitializeFromLeaderboard.
		/// </summary>
		[Serializable]
		private class LeaderboardCustomAssignment
		{
			public LeaderboardType Leaderboard;

			public I2ColoredTermSelector Title;

			public Sprite Icon;
		}

		public Localize LeaderboardTitle;

		public ScrollRect scroll;

		public Color ColorOdd;

		public Color ColorEven;

		public Color ColorOwn;

		public Sprite MedalGold;

		public Sprite MedalSilver;

		public Sprite MedalBronze;

		public GameObject EntryPrefab;

		public GameObject LoadingPopUp;

		[SerializeField]
		private List<LeaderboardCustomAssignment> LeaderboardCustomization = new List<LeaderboardCustomAssignment>();

		/// <summary>
		/// Board shown before any tab is clicked. At runtime change it only through
		/// ShownLeaderboard, so the listeners follow the board.
		/// </summary>
		[Space(15f)]
		[SerializeField]
		private LeaderboardType _shownLeaderboard = LeaderboardType.YourPos;

		[Header("Main Leaderboard")]
		public Button GlobalButton;

		public GameObject GlobalActive;

		public GameObject GlobalNonActive;

		public Button YourPosButton;

		public GameObject YourPosActive;

		public GameObject YourPosNonActive;

		public Button CountryButton;

		public GameObject CountryActive;

		public GameObject CountryNonActive;

		[Header("Tournament Leaderboard")]
		public Button DailyButton;

		public GameObject DailyInactiveShadow;

		public Button WeeklyButton;

		public GameObject WeeklyInactiveShadow;

		public Button MonthlyButton;

		public GameObject MonthlyInactiveShadow;

		/// <summary>
		/// Rows created by setData and destroyed by ClearDisplayedEntries on the next rebuild.
		/// </summary>
		public List<LeaderboardEntryDisplay> _displayedEntries;

		public LeaderboardEntryDisplay PlayerEntryDisplay;

		/// <summary>
		/// The running setData fill. It is stopped before a new fill starts, so rows from two
		/// boards never interleave.
		/// </summary>
		public Coroutine handler;

		/// <summary>
		/// Normalized scroll target for the player's row, written by PosInSroll while rows are
		/// created. It stays -1 until a fill has passed the player's row.
		/// </summary>
		private float _posInScrollInLeaderboard = -1f;

		private LeaderboardCustomAssignment CurrentCustomization;

		/// <summary>
		/// Set on every enable, so the first scroll after opening waits 0.2 s of real time instead
		/// of one frame.
		/// </summary>
		private bool _firstTime = false;

		private int _numInLeaderBoard = 0;

		/// <summary>
		/// Both Awake and OnEnable register, and this flag turns the second call into a no-op so
		/// listeners are never added twice.
		/// </summary>
		private bool _leaderboardListenersRegistered;

		public LeaderboardType ShownLeaderboard
		{
			get
			{
				return this._shownLeaderboard;
			}
			// Listeners must come off before the field changes, because Unregister looks the board
			// up by the current value. Registering after the update attaches them to the new
			// board.
			set
			{
				this.UnregisterLeaderboardListeners();
				this._shownLeaderboard = value;
				this.UpdateShownLeaderBoard();
				this.RegisterLeaderboardListeners();
			}
		}

		/// <summary>
		/// The flag is set even when no board exists for the type, so nothing is attached until the
		/// next unregister and register cycle. The own-position signal is only used when a pinned
		/// row is assigned.
		/// </summary>
		private void RegisterLeaderboardListeners()
		{
			if (!this._leaderboardListenersRegistered)
			{
				Playfab.Leaderboard leaderboard = Leaderboards.Instance.GetLeaderboard(this._shownLeaderboard);
				if (leaderboard != null)
				{
					leaderboard.SignalOnLoaded.AddListener(OnLeaderboardLoaded);
					if (this.PlayerEntryDisplay != null)
					{
						leaderboard.SignalOnOwnPositionRefreshed.AddListener(RefreshPlayerEntry);
					}
				}
				this._leaderboardListenersRegistered = true;
			}
		}

		private void UnregisterLeaderboardListeners()
		{
			if (this._leaderboardListenersRegistered)
			{
				Playfab.Leaderboard leaderboard = Leaderboards.Instance.GetLeaderboard(this._shownLeaderboard);
				if (leaderboard != null)
				{
					leaderboard.SignalOnLoaded.RemoveListener(OnLeaderboardLoaded);
					if (this.PlayerEntryDisplay != null)
					{
						leaderboard.SignalOnOwnPositionRefreshed.RemoveListener(RefreshPlayerEntry);
					}
				}
				this._leaderboardListenersRegistered = false;
			}
		}

		private void Awake()
		{
			this.RegisterLeaderboardListeners();
		}

		private void OnEnable()
		{
			if ((bool)this.GlobalButton)
			{
				this.GlobalButton.onClick.AddListener(switchGlobal);
			}
			if ((bool)this.YourPosButton)
			{
				this.YourPosButton.onClick.AddListener(switchYourPos);
			}
			if ((bool)this.CountryButton)
			{
				this.CountryButton.onClick.AddListener(switchCountry);
			}
			if ((bool)this.DailyButton)
			{
				this.DailyButton.onClick.AddListener(switchTournamentDaily);
			}
			if ((bool)this.WeeklyButton)
			{
				this.WeeklyButton.onClick.AddListener(switchTournamentWeekly);
			}
			if ((bool)this.MonthlyButton)
			{
				this.MonthlyButton.onClick.AddListener(switchTournamentMonthly);
			}
			// Arms the longer first-scroll delay in setScrollPosition for this opening.
			this._firstTime = true;
			this.RegisterLeaderboardListeners();
		}

		private void OnDisable()
		{
			if ((bool)this.GlobalButton)
			{
				this.GlobalButton.onClick.RemoveListener(switchGlobal);
			}
			if ((bool)this.YourPosButton)
			{
				this.YourPosButton.onClick.RemoveListener(switchYourPos);
			}
			if ((bool)this.CountryButton)
			{
				this.CountryButton.onClick.RemoveListener(switchCountry);
			}
			if ((bool)this.DailyButton)
			{
				this.DailyButton.onClick.RemoveListener(switchTournamentDaily);
			}
			if ((bool)this.WeeklyButton)
			{
				this.WeeklyButton.onClick.RemoveListener(switchTournamentWeekly);
			}
			if ((bool)this.MonthlyButton)
			{
				this.MonthlyButton.onClick.RemoveListener(switchTournamentMonthly);
			}
			this.UnregisterLeaderboardListeners();
		}

		private void switchYourPos()
		{
			this.ShownLeaderboard = LeaderboardType.YourPos;
		}

		private void switchCountry()
		{
			this.ShownLeaderboard = LeaderboardType.Country;
		}

		private void switchGlobal()
		{
			this.ShownLeaderboard = LeaderboardType.Global;
		}

		private void switchTournamentDaily()
		{
			this.ShownLeaderboard = LeaderboardType.TournamentDaily;
		}

		private void switchTournamentWeekly()
		{
			this.ShownLeaderboard = LeaderboardType.TournamentWeekly;
		}

		private void switchTournamentMonthly()
		{
			this.ShownLeaderboard = LeaderboardType.TournamentMonthly;
		}

		/// <summary>
		/// The selected main tab becomes non-interactable and shows its active graphic. A
		/// tournament tab shows its shadow only while not selected. The list is then rebuilt. The
		/// view scrolls to the recorded player position on the nearby board, or to the top (1 in
		/// ScrollRect terms) on every other board. Last, the pinned row is refreshed.
		/// </summary>
		public void UpdateShownLeaderBoard()
		{
			if ((bool)this.GlobalButton)
			{
				bool flag = this.ShownLeaderboard == LeaderboardType.Global;
				this.GlobalButton.interactable = !flag;
				this.GlobalActive.SetActive(flag);
				this.GlobalNonActive.SetActive(!flag);
			}
			if ((bool)this.YourPosButton)
			{
				bool flag2 = this.ShownLeaderboard == LeaderboardType.YourPos;
				this.YourPosButton.interactable = !flag2;
				this.YourPosActive.SetActive(flag2);
				this.YourPosNonActive.SetActive(!flag2);
			}
			if ((bool)this.CountryButton)
			{
				bool flag3 = this.ShownLeaderboard == LeaderboardType.Country;
				this.CountryButton.interactable = !flag3;
				this.CountryActive.SetActive(flag3);
				this.CountryNonActive.SetActive(!flag3);
			}
			if ((bool)this.DailyButton)
			{
				this.DailyButton.interactable = this.ShownLeaderboard != LeaderboardType.TournamentDaily;
				this.DailyInactiveShadow.SetActive(this.ShownLeaderboard != LeaderboardType.TournamentDaily);
			}
			if ((bool)this.WeeklyButton)
			{
				this.WeeklyButton.interactable = this.ShownLeaderboard != LeaderboardType.TournamentWeekly;
				this.WeeklyInactiveShadow.SetActive(this.ShownLeaderboard != LeaderboardType.TournamentWeekly);
			}
			if ((bool)this.MonthlyButton)
			{
				this.MonthlyButton.interactable = this.ShownLeaderboard != LeaderboardType.TournamentMonthly;
				this.MonthlyInactiveShadow.SetActive(this.ShownLeaderboard != LeaderboardType.TournamentMonthly);
			}
			this.InitializeFromLeaderboard(Leaderboards.Instance.GetLeaderboard(this._shownLeaderboard));
			// The nearby board scrolls from setData once its rows, and the player's position, exist.
			if (this.ShownLeaderboard != LeaderboardType.YourPos)
			{
				StartCoroutine(this.setScrollPosition(1f));
			}
			if (this.PlayerEntryDisplay != null)
			{
				this.RefreshPlayerEntry();
			}
		}

		/// <summary>
		/// Delays the scroll change. The first call after enabling waits 0.2 s of unscaled time, so
		/// it is unaffected by timeScale; later calls wait one frame.
		/// </summary>
		private IEnumerator setScrollPosition(float pos)
		{
			if (this._firstTime)
			{
				this._firstTime = false;
				yield return new WaitForSecondsRealtime(0.2f);
			}
			else
			{
				yield return null;
			}
			this.scroll.verticalNormalizedPosition = pos;
		}

		/// <summary>
		/// Runs when the shown board finishes loading. InitializeFromLeaderboard showed the popup
		/// while the data was stale, so it is hidden once the rebuild is done.
		/// </summary>
		private void OnLeaderboardLoaded()
		{
			this.UpdateShownLeaderBoard();
			this.LoadingPopUp.SetActive(value: false);
		}

		/// <summary>
		/// The rank change is used only on the global board: current position minus last position.
		/// For example, last 12 and now 9 gives -3, which the row shows as a rise of 3. When no
		/// board exists, Initialize receives null and changes nothing, but the icon is still reset.
		/// </summary>
		private void RefreshPlayerEntry()
		{
			Playfab.Leaderboard leaderboard = Leaderboards.Instance.GetLeaderboard(this.ShownLeaderboard);
			if (leaderboard != null)
			{
				int overridePosition = 0;
				if (this.ShownLeaderboard == LeaderboardType.Global && Singleton<PlayfabManager>.Instance.LastPlayerPosition != -1)
				{
					overridePosition = Singleton<PlayfabManager>.Instance.PlayerPosition - Singleton<PlayfabManager>.Instance.LastPlayerPosition;
				}
				this.PlayerEntryDisplay.Initialize(leaderboard.OwnEntry, null, null, overridePosition);
			}
			else
			{
				this.PlayerEntryDisplay.Initialize(null);
			}
			this.PlayerEntryDisplay.SetIcon((this.CurrentCustomization != null) ? this.CurrentCustomization.Icon : null);
		}

		/// <summary>
		/// Puts the player's entry at the index given by OwnEntry.Position. It finds the player's
		/// row by PlayFab ID and, if that row's Position differs, swaps it with the row at that
		/// index and rewrites both Position fields. Example: the player at index 4 with
		/// OwnEntry.Position 2 trades places with index 2, and the other row gets Position 4. The
		/// board's list is changed in place, so the order persists for every later reader. Returns
		/// early when the own position is unknown or outside the list.
		/// </summary>
		private void ReorderTiedEntries(Playfab.Leaderboard leaderboard)
		{
			if (leaderboard.OwnEntry == null || leaderboard.OwnEntry.Position < 0 || leaderboard.OwnEntry.Position >= leaderboard.Entries.Count)
			{
				return;
			}
			for (int i = 0; i < leaderboard.Entries.Count; i++)
			{
				PlayerLeaderboardEntry playerLeaderboardEntry = leaderboard.Entries[i];
				if (!(playerLeaderboardEntry.PlayFabId == Singleton<PlayfabManager>.Instance.PlayfabId))
				{
					continue;
				}
				int position = leaderboard.OwnEntry.Position;
				if (leaderboard.OwnEntry != null && playerLeaderboardEntry.Position != position)
				{
					PlayerLeaderboardEntry value = leaderboard.Entries[i];
					leaderboard.Entries[i] = leaderboard.Entries[position];
					leaderboard.Entries[i].Position = i;
					value.Position = position;
					leaderboard.Entries[position] = value;
					break;
				}
			}
		}

		/// <summary>
		/// A null board leaves the current rows as they are. For other boards the rows are cleared
		/// before the recency check, so a stale board shows an empty list under the popup while
		/// UpdateFromServer runs; its load signal then calls back through OnLeaderboardLoaded.
		/// </summary>
		private void InitializeFromLeaderboard(Playfab.Leaderboard leaderboard)
		{
			if (leaderboard == null)
			{
				return;
			}
			this.ClearDisplayedEntries();
			if (this.handler != null)
			{
				StopCoroutine(this.handler);
				this.handler = null;
			}
			if (this.LoadingPopUp != null)
			{
				this.LoadingPopUp.SetActive(!leaderboard.IsLoadedAndRecent);
			}
			if (!leaderboard.IsLoadedAndRecent)
			{
				leaderboard.UpdateFromServer();
				return;
			}
			this.ReorderTiedEntries(leaderboard);
			// The customization is looked up only when a title or crown icon can use it; otherwise
			// CurrentCustomization keeps its value from the previous board. Find returns null when
			// no assignment matches, and the title term then becomes empty.
			if (this.LeaderboardTitle != null || (this.PlayerEntryDisplay != null && this.PlayerEntryDisplay.CrownsImage != null))
			{
				this.CurrentCustomization = this.LeaderboardCustomization.Find((LeaderboardCustomAssignment a) => a.Leaderboard == this._shownLeaderboard);
				if (this.LeaderboardTitle != null)
				{
					this.LeaderboardTitle.Term = ((this.CurrentCustomization != null && this.CurrentCustomization.Title != null) ? this.CurrentCustomization.Title.Term : string.Empty);
				}
			}
			this.handler = StartCoroutine(this.setData(leaderboard));
		}

		/// <summary>
		/// Creates one row per entry under this transform. It yields after every even index, so one
		/// row appears in the first frame and two in each frame after that. Index 0 takes ColorOdd
		/// because it is rank 1. The player's row takes ColorOwn, gets a rank change on the global
		/// and nearby boards, and records the scroll target with a margin of 5 rows.
		/// </summary>
		private IEnumerator setData(Playfab.Leaderboard leaderboard)
		{
			Sprite sprite = (this.CurrentCustomization != null) ? this.CurrentCustomization.Icon : null;
			Sprite statIcon = sprite;
			Sprite statisticIcon = sprite;
			statisticIcon = statIcon;
			for (int i = 0; i < leaderboard.Entries.Count; i++)
			{
				PlayerLeaderboardEntry entry = leaderboard.Entries[i];
				// Entry positions are zero-based, so 1 to 3 here pick the gold, silver and bronze
				// medals.
				int position = leaderboard.Entries[i].Position + 1;
				int overridePosition = 0;
				GameObject obj = UnityEngine.Object.Instantiate(this.EntryPrefab, base.transform, false);
				LeaderboardEntryDisplay displayedEntry = obj.GetComponent<LeaderboardEntryDisplay>();
				this._displayedEntries.Add(displayedEntry);
				Color color = (i % 2 == 0) ? this.ColorOdd : this.ColorEven;
				if (entry.PlayFabId == Singleton<PlayfabManager>.Instance.PlayfabId)
				{
					color = this.ColorOwn;
					if (this._shownLeaderboard == LeaderboardType.Global || this._shownLeaderboard == LeaderboardType.YourPos)
					{
						overridePosition = ((Singleton<PlayfabManager>.Instance.LastPlayerPosition != -1) ? (Singleton<PlayfabManager>.Instance.PlayerPosition - Singleton<PlayfabManager>.Instance.LastPlayerPosition) : 0);
					}
					this.PosInSroll(i, leaderboard.Entries.Count, 5);
				}
				Sprite medal = null;
				switch (position)
				{
				case 1:
					medal = this.MedalGold;
					break;
				case 2:
					medal = this.MedalSilver;
					break;
				case 3:
					medal = this.MedalBronze;
					break;
				}
				if (displayedEntry != null)
				{
					displayedEntry.Initialize(entry, color, medal, overridePosition);
					displayedEntry.SetIcon(statisticIcon);
				}
				if (i % 2 == 0)
				{
					yield return null;
				}
			}
			if (this._shownLeaderboard == LeaderboardType.YourPos)
			{
				StartCoroutine(this.setScrollPosition(this._posInScrollInLeaderboard));
			}
		}

		/// <summary>
		/// Null list entries are skipped, including rows Unity has already destroyed, which compare
		/// equal to null. Destroy takes effect at the end of the frame, but the list is emptied at
		/// once.
		/// </summary>
		private void ClearDisplayedEntries()
		{
			if (this._displayedEntries == null)
			{
				this._displayedEntries = new List<LeaderboardEntryDisplay>();
			}
			for (int i = 0; i < this._displayedEntries.Count; i++)
			{
				if (this._displayedEntries[i] != null)
				{
					UnityEngine.Object.Destroy(this._displayedEntries[i].gameObject);
				}
			}
			this._displayedEntries.Clear();
		}

		/// <summary>
		/// Maps the player's index to a normalized vertical scroll value, where 1 is the top.
		/// Within offset rows of either end it snaps to that end; otherwise it uses 1 - pos/max.
		/// With max 100 and offset 5: index 96 gives 0 (bottom), index 3 gives 1 (top), and index
		/// 40 gives 0.6.
		/// </summary>
		private void PosInSroll(int pos, int max, int offset)
		{
			if (pos + offset >= max - 1)
			{
				this._posInScrollInLeaderboard = 0f;
			}
			else if (pos - offset <= 0)
			{
				this._posInScrollInLeaderboard = 1f;
			}
			else
			{
				this._posInScrollInLeaderboard = Mathf.Clamp(1f - (float)pos / (float)max, 0f, 1f);
			}
		}

		/// <summary>
		/// Context-menu helper that creates 100 inactive rows named with four-digit padding, so row
		/// 7 becomes Entry0007. Rows whose prefab has no display component are destroyed instead of
		/// kept.
		/// </summary>
		[ContextMenu("Generate")]
		public void GenerateEntrys()
		{
			if (this._displayedEntries == null)
			{
				this._displayedEntries = new List<LeaderboardEntryDisplay>();
			}
			else if (this._displayedEntries.Count > 0)
			{
				for (int i = 0; i < this._displayedEntries.Count; i++)
				{
					UnityEngine.Object.Destroy(this._displayedEntries[i].gameObject);
				}
				this._displayedEntries.Clear();
			}
			for (int j = 0; j < 100; j++)
			{
				GameObject obj = UnityEngine.Object.Instantiate(this.EntryPrefab, base.transform, false);
				LeaderboardEntryDisplay component = obj.GetComponent<LeaderboardEntryDisplay>();
				if ((bool)component)
				{
					component.gameObject.SetActive(value: false);
					string text = j.ToString();
					component.gameObject.name = "Entry" + ((j >= 10) ? ((j >= 100) ? ((j >= 1000) ? text : ("0" + text)) : ("00" + text)) : ("000" + text));
					this._displayedEntries.Add(component);
				}
				else
				{
					UnityEngine.Object.Destroy(obj);
				}
			}
		}
	}
}

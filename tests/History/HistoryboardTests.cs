/*
 * Drives the match history window from seeded account data through to a revenge match. The
 * player's past matches are stored as a JSON string inside the account's user data. The window's
 * list builds one row per match from that data. Each row shows the initiator's name and the
 * scores, and only some rows offer a revenge button. Pressing revenge closes the window, pays from
 * the wallet, and moves to the Level screen with the league's settings.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Playfab;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.UI;
using Assets.Scripts.Windows.Historyboard;
using Assets.Scripts.Windows.Leaderboard;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Stadium.BuildingPopupTests;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.History
{
    public class HistoryboardTests
    {
        /// <summary>
        /// Builds the row prefab with every field the entry display fills; Victory and Defeat both
        /// start hidden, and each keeps its own score text.
        /// </summary>
        private static GameObject EntryPrefab()
        {
            return Host.Prefab("HistoryEntry", go =>
            {
                var entry = go.AddComponent<HistoryboardEntryDisplay>();
                entry.FirstNameText = Child<Text>(go); entry.SecondNameText = Child<Text>(go);
                entry.CrownsNumber = Child<Text>(go); entry.RevengeNumber = Child<Text>(go);
                entry.FirstFlag = Child<Image>(go); entry.SecondFlag = Child<Image>(go);
                entry.FirstFlagText = Child<Text>(go); entry.SecondFlagText = Child<Text>(go);
                entry.Victory = Child<ValueDisplay>(go); entry.Victory.AmountText = Child<Text>(entry.Victory.gameObject);
                entry.Defeat = Child<ValueDisplay>(go); entry.Defeat.AmountText = Child<Text>(entry.Defeat.gameObject);
                entry.Victory.gameObject.SetActive(false);
                entry.Defeat.gameObject.SetActive(false);
                entry.RevengeButton = Child<Button>(go);
            });
        }

        [Fact]
        public void TheHistoryWindowListsTheServersMatchesAndARevengeStartsTheLeaguesMatch()
        {
            ViewHost.FreshEngine();
            // The history is itself a JSON string nested inside the user data JSON, so its quotes
            // are escaped for that outer string. Ann's match was started by the player and won 3
            // to 1. Cal's match was started by Cal and lost 0 to 2.
            string matches = "{\\\"Matches\\\":[{\\\"Initiator\\\":true,\\\"Oname\\\":\\\"Ann\\\",\\\"Yscore\\\":3,\\\"Oscore\\\":1,\\\"Crowns\\\":20,\\\"OID\\\":\\\"AAA\\\",\\\"ID\\\":1},"
                + "{\\\"Initiator\\\":false,\\\"Oname\\\":\\\"Cal\\\",\\\"Yscore\\\":0,\\\"Oscore\\\":2,\\\"Crowns\\\":-10,\\\"OID\\\":\\\"CCC\\\",\\\"ID\\\":2}]}";
            ViewHost.SeedAccounts("{" + ViewHost.OwnAccount + ",\"Statistics\":{},\"UserData\":{\"Historyboard\":\"" + matches + "\"}}");
            var history = ViewHost.Window(WindowID.MatchHistoryWindow, go =>
            {
                var window = go.AddComponent<HistoryboardWindowController>();
                window.Scroller = go.AddComponent<ScrollRect>();
                var list = Child<HistoryboardDisplayController>(go);
                list.EntryPrefab = EntryPrefab();
                list.LoadingPopUp = Child<Transform>(go).gameObject;
            });
            // The Multiplayer and Level scenes are registered so that the screen changes made by
            // the revenge have somewhere to land.
            Host.RegisterScene("Multiplayer", GameTests.Joins.JoinTests.BuildMultiplayerScreen);
            Host.RegisterScene("Level", () => new GameObject("LevelScreen").AddComponent<GameTests.Campaign.CampaignScreenTests.LevelScreen>());
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(history);
                // The wallet starts at 10 coins so that the price of the revenge can be read off
                // at the end.
                new GameObject("Currency").AddComponent<Wallet>().AddCurrencyLocal(CurrencyID.Coins, 10);
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                // The league the revenge plays: Season2, with one match that NoLock keeps open.
                var league = new MultiplayerLeague { UniqueID = new SeasonPresetID { PresetID = SeasonIDs.ID.Season2 } };
                var match = new SoccerMatch { UniqueID = new CampaignMatchPresetID(), NoLock = true };
                match.UniqueID.PresetID = CampaignMatchIDs.ID.CampMatch1;
                league.Matches.Add(match);
                new GameObject("Leagues").AddComponent<MultiplayerLeaguesManager>().Leagues = new List<SoccerSeason> { league };
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            // Waits for the Menu screen and for the backend manager to finish its startup load
            // before the name is set.
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && !PlayfabManager.Instance.IsLoading);
            MultiplayerLeaguesManager.Instance.InitializeLinks();
            PlayfabManager.Instance.SetUserName("Mike");
            // The name must be in before the window opens, because it fills the cell for matches
            // the player started.
            ViewHost.FramesUntil(() => PlayfabManager.Instance.bNameEntered);

            var window = Game.WindowMgr.OpenWindow(WindowID.MatchHistoryWindow).WindowController;
            var list = window.GetComponentInChildren<HistoryboardDisplayController>();
            // Waits for both rows, then gives their fields a few more frames to fill.
            ViewHost.FramesUntil(() => list.transform.childCount == 2);
            Host.Frames(3);

            var rows = list.GetComponentsInChildren<HistoryboardEntryDisplay>();
            // The match seeded second is listed first. Each row names whoever started the match,
            // so the Cal row shows "Cal" and the Ann row shows the player's own "Mike".
            Assert.Equal(new[] { "Cal", "Mike" }, rows.Select(r => r.FirstNameText.text).ToArray());
            // Scores also put the starter's goals first. Cal's 2 against the player's 0 reads 2:0
            // under Defeat; the player's 3 against Ann's 1 reads 3:1 under Victory.
            Assert.Equal(new[] { "2:0", "3:1" }, new[] { rows[0].Defeat.AmountText.text, rows[1].Victory.AmountText.text });
            // Revenge is offered on the match the opponent started and hidden on the one the
            // player started.
            Assert.True(rows[0].RevengeButton.gameObject.activeSelf);
            Assert.False(rows[1].RevengeButton.gameObject.activeSelf);
            Assert.False(list.LoadingPopUp.activeSelf);

            rows[0].RevengeButton.onClick.Invoke();
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Level");

            Assert.Equal("Level", Game.ScreenMgr.CurrentScreenID);
            Assert.Equal(SeasonIDs.ToString(SeasonIDs.ID.Season2), GameTests.Campaign.CampaignScreenTests.LevelScreen.Settings.SeasonID);
            // The revenge costs as many coins as the league season's index, so 10 minus that index
            // remain.
            Assert.Equal(10 - SeasonIDs.getIndex(GameTests.Campaign.CampaignScreenTests.LevelScreen.Settings.SeasonID), Wallet.Instance.GetCurrency(CurrencyID.Coins));
            // Starting the revenge also closes the history window.
            Assert.Empty(Game.WindowMgr.OpenedWindows);
        }
    }
}

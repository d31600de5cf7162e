/*
 * Tests the album's team of eight. StartOnAlbum builds an inactive Album screen with an
 * AlbumTeamController, eight slots (one per position) and a separate Robot card with a Use button.
 * It waits for the backend, owns every squad card and selects Punk, then activates the team and
 * the screen. The test checks how the team fills from the squad and what an alternate slot shows.
 * It swaps Robot into the attacker slot, checks the swap locally and in the backend's user data,
 * and checks that a level change reaches the album card.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Graphic.Team;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab;
using Assets.Scripts.Screens.AlbumScreen;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Cards
{
    public class TeamTests
    {
        private AlbumTeamController _team;
        private CardController _robotCard;

        public TeamTests()
        {
            CardScene.FreshEngine();
        }

        private AlbumTeamSlot Slot(GameObject parent, string name, PlayerClassTag position, int index)
        {
            // Each slot holds its own card and a "QualityAddition" controller on a child that also
            // carries a Text.
            var slot = CardScene.Child<AlbumTeamSlot>(parent, name);
            slot.Position = position;
            slot.SlotIndex = index;
            slot.AttachedCard = CardScene.BuildCard(slot.transform, name + "Card");
            var addition = new GameObject("Addition");
            addition.transform.SetParent(slot.transform);
            addition.AddComponent<Text>();
            slot.QualityAddition = addition.AddComponent<QualityAdditionController>();
            return slot;
        }

        // The album's team of eight, with every card of the squad owned.
        private void StartOnAlbum()
        {
            Host.LoadScene("Game", () =>
            {
                CardScene.BuildPresets(CardScene.Squad);
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                // The screen starts inactive, so the team and its slots do not initialize until
                // the cards are owned and Punk is selected.
                var screen = new GameObject("Album");
                screen.SetActive(false);
                var go = new GameObject("Team");
                go.transform.SetParent(screen.transform);
                _team = go.AddComponent<AlbumTeamController>();
                screen.AddComponent<AlbumScreenController>().TeamController = _team;
                _team.AttackerSlot = Slot(go, "Attacker", PlayerClassTag.Attack, 0);
                _team.MidfielderSlot = Slot(go, "Midfielder", PlayerClassTag.Assassin, 1);
                _team.DefenderSlot = Slot(go, "Defender", PlayerClassTag.Tank, 2);
                _team.GoalKeeperSlot = Slot(go, "GoalKeeper", PlayerClassTag.Support, 3);
                _team.AltAttackerSlot = Slot(go, "AltAttacker", PlayerClassTag.AltAttack, 4);
                _team.AltMidfielderSlot = Slot(go, "AltMidfielder", PlayerClassTag.AltAssassin, 5);
                _team.AltDefenderSlot = Slot(go, "AltDefender", PlayerClassTag.AltTank, 6);
                _team.AltGoalKeeperSlot = Slot(go, "AltGoalKeeper", PlayerClassTag.AltSupport, 7);
                _robotCard = CardScene.BuildCard(go.transform.parent, "RobotCard");
                _robotCard.View.UseButton = CardScene.Child<Button>(_robotCard.View.ButtonsRoot, "Use");
                // The team object is also turned off. It is reactivated before its screen, so the
                // team starts only when the screen itself becomes active.
                go.SetActive(false);
            });
            // A bounded wait of at most 600 frames. If the backend is still loading after that,
            // the test goes on anyway.
            for (int i = 0; i < 600 && PlayfabManager.Instance.IsLoading; i++)
                Host.Frame();
            var squad = new List<CardAmount>();
            foreach (var definition in CardScene.Squad)
                squad.Add(new CardAmount(definition.CardID, 1));
            // One copy of each of the nine squad cards is unlocked.
            CardUtils.UnlockAndAddCards(squad);
            CardUtils.SelectCard(CardID.Punk);
            _team.gameObject.SetActive(true);
            _team.transform.parent.gameObject.SetActive(true);
            _robotCard.LinkCard(CardID.Robot);
            Host.Frame();
            // The server has no AddCard function here and refuses the cards; the game keeps its own record.
            Assert.True(CardData.GetCachedCardData(CardID.Robot).Owned);
        }

        [Fact]
        public void TeamOfEightFillsAndASwappedCardIsSaved()
        {
            StartOnAlbum();

            var team = GlobalData.CampaignGlobalData;
            // The expected team is the seven Common cards in squad order, then Biker. Robot, the
            // ninth card, is left off the team.
            Assert.Equal(new[] { CardID.Punk, CardID.Mason, CardID.Welder, CardID.Skeleton, CardID.Unicorn, CardID.Gasmask, CardID.Medic, CardID.Biker },
                new[] { team.AttackerEnumID, team.MidfielderEnumID, team.DefenderEnumID, team.GoalKeeperEnumID,
                        team.AltAttackerEnumID, team.AltMidfielderEnumID, team.AltDefenderEnumID, team.AltGoalKeeperEnumID });
            Assert.Equal(8, _team.NumOfUnlockedSlots);
            // An alternate slot shows its card's value for the position it stands in for.
            Assert.Equal(CardUpgradeConstants.GetLevelStats(CardID.Biker).Goal.ToString(), _team.AltGoalKeeperSlot.AttachedCard.View.QualityText.text);

            // Use on the album's card, then a tap on the attacker's slot.
            _robotCard.View.Button.onClick.Invoke();
            _robotCard.View.UseButton.onClick.Invoke();
            var attacker = (AlbumTeamSlot)_team.AttackerSlot;

            attacker.AttachedCard.View.Button.onClick.Invoke();

            Assert.Equal(CardID.Robot, attacker.AttachedCard.LinkedCardID);
            // After the swap the attacker slot's quality-addition object is hidden.
            Assert.False(attacker.QualityAddition.gameObject.activeSelf);
            var saved = new JSDataStorage<CampaignGlobalSO>("cmpdt", "kampan").Data;
            Assert.Equal(CardID.Robot, saved.AttackerEnumID);
            Assert.Equal(CardID.Robot, saved.CurrentLeveledCardID);
            // The alternate goalkeeper is untouched by the swap and is saved as Biker.
            Assert.Equal(CardID.Biker, saved.AltGoalKeeperEnumID);
            // The backend keeps the team and the selected card in the player's user data.
            Dictionary<string, UserDataRecord> backend = null;
            // A request with no keys asks for all of the player's user data. No error callback is
            // given, so only a success ends the wait below.
            PlayFabClientAPI.GetUserData(new GetUserDataRequest(), result => backend = result.Data, null);
            GameTests.View.ViewHost.FramesUntil(() => backend != null);
            Assert.Equal("Robot", backend["Attacker"].Value);
            Assert.Equal("Robot", backend["SelectedCard"].Value);

            // An upgrade shows on the team member's album card.
            CardData.GetCachedCardData(CardID.Robot).Level = 2;
            Assert.Equal("2", _robotCard.View.LevelNumText.text);
        }
    }
}

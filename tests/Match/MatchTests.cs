using Assets.Scripts.HUD;
using Assets.Scripts.Objects;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Objects.SpecialAbility;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.SoccerMatchManager;
using GameTests.Cards;
using UnityEngine;
using Xunit;
using GameTests.View;

namespace GameTests.Match
{
    public class MatchTests
    {
        public MatchTests()
        {
            ViewHost.FreshEngine();
        }

        static CardDefinition Card(CardID id, float damage, float health)
        {
            var definition = CardScene.Definition(id, PlayerRarityTag.Common, PlayerClassTag.Attack);
            definition.Damage = damage;
            definition.Health = health;
            definition.SpecialAbilityFromLevel = 2;
            return definition;
        }

        static PlayerController Team(string name)
        {
            var team = new GameObject(name).AddComponent<PlayerController>();
            team.AbilityEffectPopUp = new GameObject(name + "PopUp").AddComponent<AbilityEffectPopUp>();
            return team;
        }

        static ScoreTrigger Goal(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<BoxCollider2D>();
            return go.AddComponent<ScoreTrigger>();
        }

        [Fact]
        public void GoalsHurtTheKeeperTriggerAbilitiesAndDecideTheMatch()
        {
            var punk = Card(CardID.Punk, 60f, 100f);
            punk.SpecialAbilityFromLevel = 1;
            punk.SpecialAbilityTrigger = SpecialAbilityTrigger.OnGoalScored;
            punk.SpecialAbilityTarget = SpecialAbilityTarget.Self;
            punk.SpecialAbilityAction = SpecialAbilityAction.Aid;
            punk.SpecialAbilityParamBase = 10f;
            MatchManager manager = null;
            Collider2D ballCollider = null;
            Host.LoadScene("Level", () =>
            {
                CardScene.BuildPresets(punk, Card(CardID.Mason, 60f, 100f), Card(CardID.Welder, 50f, 100f), Card(CardID.Biker, 50f, 100f));
                manager = new GameObject("MatchManager").AddComponent<MatchManager>();
                manager.PlayerLeftController = Team("Left");
                manager.PlayerRightController = Team("Right");
                manager.LeftGoalTrigger = Goal("BrankaLeft");
                manager.RightGoalTrigger = Goal("BrankaRight");
                var ballGo = new GameObject("Ball");
                ballGo.AddComponent<Rigidbody2D>();
                ballCollider = ballGo.AddComponent<BoxCollider2D>();
                manager.BallController = ballGo.AddComponent<BallController>();
            });
            Host.Frames(3);

            manager.StartMatch(new CampaignLevelSettings("S1", "M1"),
                new[] { new LevelCardSetup { CardID = CardID.Punk, Level = 1 }, new LevelCardSetup { CardID = CardID.Mason, Level = 1 } },
                new[] { new LevelCardSetup { CardID = CardID.Welder, Level = 1 }, new LevelCardSetup { CardID = CardID.Biker, Level = 1 } });
            MatchPlayer left = manager.PlayerLeftController.CurrentPlayer;
            MatchPlayer welder = manager.PlayerRightController.CurrentPlayer;

            manager.LeftGoalTrigger.SendMessage("OnTriggerStay2D", ballCollider);
            Assert.Equal(50f, left.Health);

            manager.RightGoalTrigger.SendMessage("OnTriggerStay2D", ballCollider);
            Assert.Equal(40f, welder.Health);
            Assert.Equal(60f, left.Health);

            manager.RightGoalTrigger.SendMessage("OnTriggerStay2D", ballCollider);
            Assert.True(welder.IsEliminated);
            Assert.Equal(CardID.Biker, manager.PlayerRightController.CurrentPlayer.CardID);
            Assert.Equal(170f / 270f, manager.GetTeamHealthRatio, 4);

            manager.MatchDuration = 1f;
            Host.Frames(70);
            Assert.Equal(MatchManager.MatchState.LeftPlayerWon, manager.CurrentState);
            Assert.False(manager.PlayerLeftController.ControlsEnabled);
        }
    }
}

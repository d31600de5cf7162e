/*
 * Plays matches directly through MatchManager in a Level scene built in code, with no screens: two
 * teams of two cards, two goal triggers and a tagged ball. The tests simulate physics by sending
 * OnTriggerStay2D and OnCollisionEnter2D messages carrying the ball's or a body's collider. They
 * then check health, eliminations, special-ability effects, the team health ratio and the match
 * end. The grenade and item-spawner ability components are initialized against the running match,
 * with the left team as owner.
 */
using Assets.Scripts.HUD;
using Assets.Scripts.Objects;
using Assets.Scripts.Objects.Ability;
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
            // Abilities start at level 2, so the level-1 cards in StartMatch have none unless
            // Ability lowers the level to 1.
            definition.SpecialAbilityFromLevel = 2;
            return definition;
        }

        // The card's own special ability from level 1.
        static CardDefinition Ability(CardDefinition card, SpecialAbilityTrigger trigger, SpecialAbilityAction action, float param)
        {
            card.SpecialAbilityFromLevel = 1;
            card.SpecialAbilityTrigger = trigger;
            // The ability acts on its own card, using param as its amount.
            card.SpecialAbilityTarget = SpecialAbilityTarget.Self;
            card.SpecialAbilityAction = action;
            card.SpecialAbilityParamBase = param;
            return card;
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

        // The Level scene (match manager, both teams, goals and the ball), the match started with Punk and Mason
        // on the left against Welder and Biker.
        static MatchManager StartMatch(CardDefinition punk, CardDefinition welder)
        {
            MatchManager manager = null;
            Host.LoadScene("Level", () =>
            {
                // All four cards get presets: Mason at 60/100 and Biker at 50/100 are fixed, while
                // Punk and Welder come from the test.
                CardScene.BuildPresets(punk, Card(CardID.Mason, 60f, 100f), welder, Card(CardID.Biker, 50f, 100f));
                manager = new GameObject("MatchManager").AddComponent<MatchManager>();
                manager.PlayerLeftController = Team("Left");
                manager.PlayerRightController = Team("Right");
                manager.LeftGoalTrigger = Goal("BrankaLeft");
                manager.RightGoalTrigger = Goal("BrankaRight");
                var ballGo = new GameObject("Ball");
                ballGo.tag = "Ball";
                ballGo.AddComponent<Rigidbody2D>();
                ballGo.AddComponent<BoxCollider2D>();
                manager.BallController = ballGo.AddComponent<BallController>();
            });
            // Three frames pass for the scene's components to start before StartMatch is called.
            Host.Frames(3);

            // Both sides field level-1 cards, left Punk then Mason and right Welder then Biker,
            // and the first card of each side is its current player.
            manager.StartMatch(new CampaignLevelSettings("S1", "M1"),
                new[] { new LevelCardSetup { CardID = CardID.Punk, Level = 1 }, new LevelCardSetup { CardID = CardID.Mason, Level = 1 } },
                new[] { new LevelCardSetup { CardID = CardID.Welder, Level = 1 }, new LevelCardSetup { CardID = CardID.Biker, Level = 1 } });
            return manager;
        }

        [Fact]
        public void GoalsHurtTheKeeperTriggerAbilitiesAndDecideTheMatch()
        {
            var punk = Ability(Card(CardID.Punk, 60f, 100f), SpecialAbilityTrigger.OnGoalScored, SpecialAbilityAction.Aid, 10f);
            MatchManager manager = StartMatch(punk, Card(CardID.Welder, 50f, 100f));
            var ballCollider = manager.BallController.GetComponent<Collider2D>();
            MatchPlayer left = manager.PlayerLeftController.CurrentPlayer;
            MatchPlayer welder = manager.PlayerRightController.CurrentPlayer;

            // A goal in the left goal costs Punk the Welder's 50 damage: 100 → 50.
            manager.LeftGoalTrigger.SendMessage("OnTriggerStay2D", ballCollider);
            Assert.Equal(50f, left.Health);

            // A goal in the right goal costs Welder Punk's 60 (100 → 40), and Punk's goal-scored
            // Aid of 10 heals Punk from 50 to 60.
            manager.RightGoalTrigger.SendMessage("OnTriggerStay2D", ballCollider);
            Assert.Equal(40f, welder.Health);
            Assert.Equal(60f, left.Health);

            // A second right goal takes Welder below zero, so Biker comes on and Aid lifts Punk to
            // 70; the ratio is the left side's share of both teams' health, (70 + 100) / ((70 +
            // 100) + (0 + 100)) = 170/270, with the eliminated Welder counting nothing.
            manager.RightGoalTrigger.SendMessage("OnTriggerStay2D", ballCollider);
            Assert.True(welder.IsEliminated);
            Assert.Equal(CardID.Biker, manager.PlayerRightController.CurrentPlayer.CardID);
            Assert.Equal(170f / 270f, manager.GetTeamHealthRatio, 4);

            // With the duration shortened to 1, seventy frames let the match end with the left
            // team as winner and its controls turned off.
            manager.MatchDuration = 1f;
            Host.Frames(70);
            Assert.Equal(MatchManager.MatchState.LeftPlayerWon, manager.CurrentState);
            Assert.False(manager.PlayerLeftController.ControlsEnabled);
        }

        [Fact]
        public void TheBallHittingTheCurrentPlayerFiresTheOnHitAbilitiesOfBothTeams()
        {
            var punk = Ability(Card(CardID.Punk, 60f, 100f), SpecialAbilityTrigger.OnHitReceived, SpecialAbilityAction.Tamper, 0.5f);
            var welder = Ability(Card(CardID.Welder, 50f, 100f), SpecialAbilityTrigger.OnHitOpponent, SpecialAbilityAction.Tamper, 0.5f);
            MatchManager manager = StartMatch(punk, welder);
            MatchPlayer left = manager.PlayerLeftController.CurrentPlayer;
            MatchPlayer right = manager.PlayerRightController.CurrentPlayer;

            // The ball hits the left controller: Punk's OnHitReceived and Welder's OnHitOpponent
            // Tamper abilities both fire, each showing its 0.5 as an outgoing goal multiplier of
            // 1.5, while the hit leaves Punk's health at 100.
            var contact = new ContactPoint2D { point = new Vector2(-2f, 0.5f), normal = Vector2.right };
            manager.PlayerLeftController.SendMessage("OnCollisionEnter2D", new Collision2D(manager.BallController.GetComponent<Collider2D>(), new[] { contact }, new Vector2(-6f, 1f)));

            Assert.Equal(1.5f, left.GoalMultiplierOutgoing);
            Assert.Equal(1.5f, right.GoalMultiplierOutgoing);
            Assert.Equal(100f, left.Health);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AGrenadeHittingTheOpponentsBodyHurtsTheOpponent()
        {
            MatchManager manager = StartMatch(Card(CardID.Punk, 60f, 100f), Card(CardID.Welder, 50f, 100f));
            // A Player-tagged body under the right controller is what the grenade hits.
            var body = new GameObject("Body");
            body.tag = "Player";
            body.transform.SetParent(manager.PlayerRightController.transform, false);
            var grenade = new GameObject("Granade").AddComponent<AbilityGranadeController>();
            grenade.Effects = new AbilityEffectsPrefabs[0];
            grenade.Initialize(new Ability(), manager, manager.PlayerLeftController);

            // The hit takes the right side's Welder from 100 to 40 health and deactivates the
            // grenade.
            grenade.SendMessage("OnCollisionEnter2D", new Collision2D(body.AddComponent<BoxCollider2D>(), new ContactPoint2D[0], Vector2.zero));

            Assert.Equal(40f, manager.PlayerRightController.CurrentPlayer.Health);
            Assert.False(grenade.gameObject.activeSelf);
        }

        [Fact]
        public void AnItemSpawnedRelativeToTheOpponentAppearsOverTheOpponent()
        {
            MatchManager manager = StartMatch(Card(CardID.Punk, 60f, 100f), Card(CardID.Welder, 50f, 100f));
            manager.PlayerRightController.transform.position = new Vector3(3f, 0f, 0f);
            var spawner = new GameObject("Spawner").AddComponent<AbilitySpawnItemController>();
            spawner.itemsToSpawn = new[] { new GameObject("Item") };
            spawner.CenterSpawnPosition = new AbilityPosition(new Vector3(0f, 5f, 0f), AbilityPositionType.OpponentLocal);
            spawner.Initialize(new Ability(), manager, manager.PlayerLeftController);
            // The spawner is deactivated after Initialize and then reactivated, so its OnEnable
            // runs with the match and owner already set.
            spawner.gameObject.SetActive(false);

            spawner.gameObject.SetActive(true);

            // OpponentLocal adds the offset to the opponent's position: (3, 0, 0) + (0, 5, 0) =
            // (3, 5, 0).
            Assert.Equal(new Vector3(3f, 5f, 0f), spawner.transform.position);
        }
    }
}

/*
 * Shared scene pieces for the card tests; CampaignScreenTests also imports Child statically.
 * FreshEngine resets the engine and fills the upgrade tables by hand. Definition and Squad build
 * the card presets. BuildPresets places them on a LeveledCardPresets object. BuildCard assembles
 * an album card with its view parts. Every builder parents new objects with Child, which creates a
 * named GameObject under a parent and returns its added component.
 */
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Graphic.LeveledCards.Player;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Utils.I2Utils;
using UnityEngine;
using UnityEngine.UI;

namespace GameTests.Cards
{
    // What the scenes hold for the card tests: the card presets as the inspector fills them, the
    // server's tables that Playfab/CardStats hands to CardUpgradeConstants, and album card widgets.
    internal static class CardScene
    {
        internal static void FreshEngine()
        {
            GameTests.View.ViewHost.FreshEngine();
            // Coin prices are looked up by rarity name and level. A Common card at level 1 costs
            // the first entry, 100, which the upgrade test expects as its price.
            CardUpgradeConstants.LevelsCoinPrice = new Dictionary<string, int[]>
            {
                { "Common", new[] { 100, 250, 500, 1000 } },
                { "Rare", new[] { 400, 800, 1600, 3200 } }
            };
            // Eight slot entries and four active-card entries, all at level 1, so no slot waits on
            // a level.
            CardUpgradeConstants.CardSlotLevelUnlock = new[] { 1, 1, 1, 1, 1, 1, 1, 1 };
            CardUpgradeConstants.ActiveCardLevelUnlock = new[] { 1, 1, 1, 1 };
        }

        internal static CardDefinition Definition(CardID id, PlayerRarityTag rarity, PlayerClassTag classTag)
        {
            var definition = ScriptableObject.CreateInstance<CardDefinition>();
            definition.CardID = id;
            definition.RarityTag = rarity;
            definition.ClassTag = classTag;
            // The name term is "Cards/" followed by the enum name, for example "Cards/Welder".
            definition.NameTerm = new I2TermSelector { Term = "Cards/" + id };
            definition.AvatarDefinition = new PlayerAvatarDefinition();
            return definition;
        }

        // The presets object of the game scene (built inside a scene build, before its Awake).
        internal static LeveledCardPresets BuildPresets(params CardDefinition[] definitions)
        {
            var presets = new GameObject("LeveledCardPresets").AddComponent<LeveledCardPresets>();
            // The private field is set by reflection, under this exact name. If it is renamed,
            // GetField returns null and SetValue throws a NullReferenceException.
            typeof(LeveledCardPresets).GetField("_cardDefinitions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(presets, definitions);
            // A SoundModel is created alongside the presets, so scenes built with BuildPresets
            // also have one.
            new GameObject("SoundModel").AddComponent<Assets.Scripts.Data.SoundModel>();
            return presets;
        }

        /// <summary>
        /// Created once, when CardScene is first used, and shared by every test. Any change a test
        /// makes to one of these ScriptableObjects carries into later tests. Of the nine cards,
        /// Biker and Robot are Rare; Attack has three cards and Tank, Assassin and Support two
        /// each.
        /// </summary>
        internal static readonly CardDefinition[] Squad =
        {
            Definition(CardID.Punk, PlayerRarityTag.Common, PlayerClassTag.Attack),
            Definition(CardID.Mason, PlayerRarityTag.Common, PlayerClassTag.Attack),
            Definition(CardID.Welder, PlayerRarityTag.Common, PlayerClassTag.Tank),
            Definition(CardID.Biker, PlayerRarityTag.Rare, PlayerClassTag.Tank),
            Definition(CardID.Skeleton, PlayerRarityTag.Common, PlayerClassTag.Assassin),
            Definition(CardID.Unicorn, PlayerRarityTag.Common, PlayerClassTag.Assassin),
            Definition(CardID.Gasmask, PlayerRarityTag.Common, PlayerClassTag.Support),
            Definition(CardID.Medic, PlayerRarityTag.Common, PlayerClassTag.Support),
            Definition(CardID.Robot, PlayerRarityTag.Rare, PlayerClassTag.Attack)
        };

        // An album card as its prefab holds it: the controller, its view and the view's parts.
        internal static CardController BuildCard(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            var view = go.AddComponent<CardView>();
            view.Button = go.AddComponent<Button>();
            // The avatar is created at the root and then parented. Child is not used because the
            // controller must be added to this new object.
            view.AvatarController = new GameObject("Avatar").AddComponent<PlayerAvatarController>();
            view.AvatarController.transform.SetParent(go.transform);
            view.QualityText = Child<Text>(go, "Quality");
            view.LevelNumText = Child<Text>(go, "Level");
            // LevelTextGO is the same object that holds LevelNumText, not a separate one.
            view.LevelTextGO = view.LevelNumText.gameObject;
            view.ClassImage = Child<Image>(go, "Class");
            view.Selector = new GameObject("Selector");
            view.Selector.transform.SetParent(go.transform);
            view.ButtonsRoot = new GameObject("Buttons");
            view.ButtonsRoot.transform.SetParent(go.transform);
            view.UpgradeButton = Child<Button>(view.ButtonsRoot, "Upgrade");
            view.InfoButton = Child<Button>(view.ButtonsRoot, "Info");
            view.ProgressBar = Child<CardProgressBar>(go, "Progress");
            // The controller goes on the same object as the view, and View links them explicitly.
            var card = go.AddComponent<CardController>();
            card.View = view;
            return card;
        }

        internal static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            // The new object is active, but inside an inactive parent it stays inactive in the
            // hierarchy until the parent is activated.
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }
    }
}

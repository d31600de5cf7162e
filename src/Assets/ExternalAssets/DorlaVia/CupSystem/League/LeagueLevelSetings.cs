/*
 * Plain settings object for one league level. It holds control types and shield sources for both
 * sides, the opponent brain and AI preset, the match setup and level objects, plus a setup per
 * card slot for each side. Card setups are created on demand, so any non-negative slot index can
 * be read.
 */
using System.Collections.Generic;
using Assets.Scripts.AI.Soccer;
using Assets.Scripts.Objects.LevelObjects;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Objects.PowerUp;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.SoccerMatchManager;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League
{
    public class LeagueLevelSetings
    {
        public float OpponentScale;
        public LevelGraphicPreset GraphicPreset;
        public PowerUpPreset PowerUpPreset;
        public int Level;
        public BaseSoccerBrain OpponentMainBrain;
        public int MaxActivePowerUps;
        public PlayerControlType OpponentControlType;
        public PlayerControlType PlayerControlType;
        public ShieldDataProvider.ProviderType OpponentShieldProviderType;
        public ShieldDataProvider.ProviderType PlayerShieldProviderType;
        public int OpponentShieldPresetValue;
        public int PlayerShieldPresetValue;
        public int BaseShields;
        public AIPreset OpponentAIPreset;
        public BasicMatch MatchSetup;
        public List<LevelObjectID> LevelObjects;

        /// <summary>
        /// Each side has its own list, so the same slot index never mixes player and opponent
        /// cards.
        /// </summary>
        private readonly List<LevelCardSetup> _playerCards = new List<LevelCardSetup>();
        private readonly List<LevelCardSetup> _opponentCards = new List<LevelCardSetup>();

        public LevelCardSetup GetPlayerCard(int index)
        {
            return GetCard(_playerCards, index);
        }

        public LevelCardSetup GetOpponentCard(int index)
        {
            return GetCard(_opponentCards, index);
        }

        /// <summary>
        /// Grows the list with new LevelCardSetup entries until the index exists, then returns that
        /// entry. Index 2 on an empty list adds three entries, and later calls return the same
        /// object. A negative index throws from the list indexer.
        /// </summary>
        private static LevelCardSetup GetCard(List<LevelCardSetup> cards, int index)
        {
            while (cards.Count <= index)
            {
                cards.Add(new LevelCardSetup());
            }

            return cards[index];
        }
    }
}

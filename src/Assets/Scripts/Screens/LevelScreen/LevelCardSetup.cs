/*
 * A serializable bundle of settings for one card in a level: control type, brain, card identity,
 * qualities, level, played position, shield setup and AI tuning.
 */
namespace Assets.Scripts.Screens.LevelScreen
{
    using Scripts.AI.Soccer;
    using Scripts.Objects.LeveledCards.Presets;
    using Scripts.Objects.Player;
    using Scripts.Objects.PowerUp;

    [System.Serializable]
    public class LevelCardSetup
    {
        public PlayerControlType ControlType;
        public BaseSoccerBrain MainBrain;
        public CardID CardID;
        public int Quality;
        public int OriginalQuality;
        public int Level;
        public PlayerClassTag PlayedPosition;
        public ShieldDataProvider.ProviderType ShieldProviderType;
        public int ShieldPresetValue;
        public int MaxShields;
        /// <summary>
        /// Each instance starts from AIPreset.Default() and the height ratio starts at 1 unless
        /// they are set in serialized data.
        /// </summary>
        public AIPreset AIPreset = AIPreset.Default();
        public float BrankaHeightRatio = 1f;
    }
}

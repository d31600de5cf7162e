/*
 * An asset that lists weighted-probability options for a level's grass, ground, sky, cloud, line
 * and tribune visuals, plus a fog color and a background prefab.
 */
namespace Assets.Scripts.Screens.LevelScreen
{
    using UnityEngine;
    using UnityEngine.Rendering;

    using Scripts.Core.Graphic;

    [CreateAssetMenu(fileName = "LevelGraphicPreset", menuName = "DorlaVia/Presets/Level Graphic Preset")]
    public class LevelGraphicPreset : ScriptableObject
    {
        // Graphics
        public WeightedProbabilitySprite[] GrassProbabilitySprites;
        /// <summary>
        /// Ground and clouds are chosen from weighted colors, while the other layers are chosen
        /// from weighted sprites.
        /// </summary>
        public WeightedProbabilityColor[] GroundProbabilityColors;
        public WeightedProbabilitySprite[] SkyProbabilitySprites;
        public WeightedProbabilityColor[] CloudProbabilityColors;
        public WeightedProbabilitySprite[] LinesProbabilitySprites;
        public WeightedProbabilitySprite[] TribuneProbabilitySprites;
        public Color FogColor;
        public GameObject BackgroundPrefab;
    }
}

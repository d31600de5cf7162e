/*
 * A component that holds references to a level background's two spectator animators and the league
 * cup sprite renderer.
 */
namespace Assets.Scripts.Screens.LevelScreen
{
    using UnityEngine;
    using Scripts.Core;
    using Scripts.Screens.LevelScreen;

    public class LevelBackgroundPreset : MonoBehaviour
    {
        public Animator SpectatorsLeft;
        public Animator SpectatorsRight;
        public SpriteRenderer LeagueCup;
    }
}

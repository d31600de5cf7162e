/*
 * Carries the direction a screen transition plays in, as an asset made from the editor's Create
 * menu; Left is the default.
 */
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube
{
    [CreateAssetMenu(fileName = "TransitionParams", menuName = "DorlaVia/Transitions/Transition Params")]
    public class TransitionParams : ScriptableObject
    {
        public enum AnimationDirection
        {
            Left,
            Right,
            Up,
            Down
        }

        public AnimationDirection Direction = AnimationDirection.Left;
    }
}

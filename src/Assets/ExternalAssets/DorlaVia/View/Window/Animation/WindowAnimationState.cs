/*
 * Phases of a window's open and close animation, valued 0 to 3.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Window.Animation
{
    public enum WindowAnimationState : int
    {
        Closed = 0,
        Opening = 1,
        Open = 2,
        Closing = 3
    }
}

/*
 * What a window does when occluded: nothing, hide, or disable.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    public enum WindowOccludedAction : int
    {
        None = 0,
        Hide = 1,
        Disable = 2
    }
}

/*
 * When a window occludes the views under it: never, since it began opening, or since it opened.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    public enum WindowOccludingView : int
    {
        Never = 0,
        SinceOpening = 1,
        SinceOpened = 2
    }
}

/*
 * Window events valued 0 to 4, with AllClosed following the four open and close steps.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    public enum WindowEventType : int
    {
        Opening = 0,
        Open = 1,
        Closing = 2,
        Closed = 3,
        AllClosed = 4
    }
}

/*
 * Selection modes for objects, for canvases and for disabling objects; only DisableObjectSelection
 * has AllExceptCanvases, so its Included and Excluded are 3 and 4, not 2 and 3.
 */
namespace Assets.ExternalAssets.DorlaVia.View
{
    public enum ObjectSelection : int
    {
        None = 0,
        All = 1,
        Included = 2,
        Excluded = 3
    }


    public enum CanvasSelection : int
    {
        None = 0,
        All = 1,
        Included = 2,
        Excluded = 3
    }

    public enum DisableObjectSelection : int
    {
        None = 0,
        All = 1,
        AllExceptCanvases = 2,
        Included = 3,
        Excluded = 4
    }
}

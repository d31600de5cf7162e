/*
 * Loading policy for a window; Preload is 0, so it is the default value.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    public enum WindowPreloadSetting : int
    {
        Preload = 0,
        LoadAndStore = 1,
        LoadAndDestroy = 2
    }
}

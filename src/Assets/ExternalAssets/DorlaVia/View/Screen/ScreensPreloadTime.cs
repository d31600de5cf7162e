/*
 * Moment at which screens are preloaded: on Awake, on Start, or on the first screen change.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Screen {
    public enum ScreensPreloadTime : int {
        OnAwake = 0,
        OnStart = 1,
        OnFirstScreenChange = 2
    };
}

/*
 * Whether a screen is unloaded on exit, preloaded, or stored after its first load.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Screen {
    public enum ScreenPreloadType : int {
        UnloadOnExit = 0,
        Preload = 1,
        StoreOnFirstLoad = 2
    };
}

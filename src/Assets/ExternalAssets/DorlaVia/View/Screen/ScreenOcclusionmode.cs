/*
 * How a screen reacts to occlusion: no action, the same as deactivation, or custom.
 */
namespace Assets.ExternalAssets.DorlaVia.View.Screen
{
    public enum ScreenOcclusionMode : int
    {
        NoAction = 0,
        SameAsDeactivation = 1,
        Custom = 2
    }
}

/*
 * Lets an object receive window manager events together with the detail of the window each event
 * concerns.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;

namespace Assets.ExternalAssets.DorlaVia.View.Screen
{
    public interface IWindowManagerUpdateCallback
    {
        void OnWindowManagerUpdate(WindowEventType eventType, WindowDetail windowDetail);
    }
    
}

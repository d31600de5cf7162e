/*
 * Declares a closing handler that is passed a callback to invoke once its closing work is
 * finished.
 */
using System;

namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    public interface IWindowClosingHandler
    {
        void OnWindowClosed(Action closingFinishedCallback);
    }
}

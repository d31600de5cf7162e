namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    // A window that needs nothing from its open context.
    public class DefaultWindowController : ABaseWindowController
    {
        protected internal override void PrepareToOpenWindow(object context)
        {
        }
    }
}

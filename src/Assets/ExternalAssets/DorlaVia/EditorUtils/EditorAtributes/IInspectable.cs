namespace Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes
{
    // Marks a component whose public methods the custom inspector shows as buttons.
    public interface IInspectable
    {
    }
}

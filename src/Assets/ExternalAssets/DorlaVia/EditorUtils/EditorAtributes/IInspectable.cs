namespace Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes
{
    // Marks a component whose inspector the editor tools draw with the attributes of this namespace.
    public interface IInspectable
    {
    }
}

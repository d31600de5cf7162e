/*
 * Severity of a help box message, from None (0) to Error (3).
 */
namespace Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes
{
    public enum HelpBoxMessageType : int
    {
        None = 0,
        Info = 1,
        Warning = 2,
        Error = 3
    }
}

/*
 * Message severities for an editor help box, with None as the first value.
 */
using UnityEngine;

namespace DorlaVia.EditorUtils.EditorAtributes
{
    public enum HelpBoxMessageType
    {
        None,
        Info,
        Warning,
        Error
    }
}

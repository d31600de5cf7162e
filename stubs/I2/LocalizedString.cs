// Stand-in for I2 Localization (LocalizedString): a serialized term.
using System;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
    }
}

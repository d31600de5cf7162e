/*
 * Adds window extensions to Game's registry, registered like the other managers.
 */
using Assets.Scripts.Windows.Extensions;

namespace Assets.Scripts.Core
{
    public partial class Game
    {
        public static WindowExtensions WindowExt { get; private set; }

        public void RegisterWindowExtensions(WindowExtensions windowExtensions)
        {
            WindowExt = windowExtensions;
        }
    }
}

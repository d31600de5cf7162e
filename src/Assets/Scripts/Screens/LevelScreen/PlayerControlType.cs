/*
 * Enumerates two player control types, AI and Channel1.
 */
namespace Assets.Scripts.Screens.LevelScreen
{
    public enum PlayerControlType
    {
        AI,
        Channel1
    }
}

/*
 * Declares an enum type with no named values.
 */
namespace Assets.Scripts.Objects.Player
{
    public enum PlayerIndex
    {
    }
}

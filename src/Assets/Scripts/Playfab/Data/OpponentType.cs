/*
 * An enumeration with no named members; its default value is zero.
 */
namespace Assets.Scripts.Playfab.Data
{
    public enum OpponentType
    {
    }
}

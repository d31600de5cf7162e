/*
 * An enumeration whose only member is None.
 */
namespace Assets.Scripts.Objects.PowerUp
{
    public enum EffectType
    {
        None
    }
}

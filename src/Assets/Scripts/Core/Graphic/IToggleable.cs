/*
 * Something whose on or off state is set by a single bool.
 */
namespace Assets.Scripts.Core.Graphic
{
    public interface IToggleable
    {
        void SetState(bool state);
    }
}

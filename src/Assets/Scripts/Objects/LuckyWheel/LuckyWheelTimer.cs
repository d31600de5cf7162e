/*
 * Adds no members to TimerController; it only gives the lucky wheel its own timer type.
 */
using Assets.Scripts.Core.Timer;

namespace Assets.Scripts.Objects.LuckyWheel
{
    public class LuckyWheelTimer : TimerController
    {
    }
}

/*
 * A timer controller whose CommitValue runs the base DoTimeUpdate on demand.
 */
using Assets.Scripts.Core.Timer;

namespace Assets.Scripts.Timers
{
    public class ChestStarTimer : TimerController
    {
        public void CommitValue()
        {
            DoTimeUpdate();
        }
    }
}

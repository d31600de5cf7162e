using Assets.Scripts.Graphic.Team;

namespace Assets.Scripts.Windows.BeforeLevel
{
    // The player's team in the window before a match: its main slots are filled when it is shown,
    // then the team's values, and what the match adds to its quality.
    public class BeforeLevelTeamController : TeamController
    {
        public int QualityAddition;

        protected override void OnEnable()
        {
            foreach (var slot in new[] { AttackerSlot, MidfielderSlot, DefenderSlot, GoalKeeperSlot })
            {
                slot.InitializeSlot();
            }

            base.OnEnable();
            UpdateTeamStats();
        }

        // Shows QualityAddition on the team's values; the plain team shows them as they are.
        public virtual void UpdateTeamStats()
        {
        }
    }
}

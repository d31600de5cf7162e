/*
 * A group tile on the championship screen that shows the group's translated name and tints its
 * background with SelectedColor when the league's selected group is this tile's GroupID, and
 * BaseColor otherwise. A team choice is passed on to the parent ChampionshipController together
 * with this tile's GroupID. Like the controller, it listens to the league change signal only while
 * enabled and refreshes its tint once on enable.
 */
namespace Assets.Scripts.Screens.ChampionshipScreen
{
    using UnityEngine;
    using UnityEngine.UI;

    using Scripts.Core;

    using ExternalAssets.DorlaVia.CupSystem.League;
    using ExternalAssets.DorlaVia.CupSystem.Teams;

    public class GroupPicker : MonoBehaviour
    {
        public CupGroupID GroupID = CupGroupID.Undefined;

        [Space(10)]
        public Text GroupText;

        [Space(10)]
        public Image Background;

        public Color BaseColor;
        public Color LockedColor;
        public Color SelectedColor;

        private ChampionshipController _championshipController;

        private void Awake()
        {
            // Looked up once; if no parent has the controller, an error is logged and
            // OnTeamSelected then does nothing.
            this._championshipController = this.GetComponentInParent<ChampionshipController>();

            if (this._championshipController == null)
            {
                Debug.LogError("[GroupPicker] ChampionshipController not found in parent GOs");
            }
        }

        private void Start()
        {
            if (this.GroupText != null)
            {
                // The name is set once in Start and is not refreshed on league changes; if there
                // is no definition, the text stays unchanged.
                var groupDfn = Singleton<LeagueCup>.Instance.GetGroupDefinition(this.GroupID);
                if (groupDfn != null)
                {
                    this.GroupText.text = groupDfn.NameTerm.GetTranslation();
                }
            }
        }

        private void OnEnable()
        {
            Singleton<LeagueCup>.Instance.OnChangeSignal.AddListener(this.OnLeagueChange);
            this.OnLeagueChange();
        }

        private void OnDisable()
        {
            if (Singleton<LeagueCup>.Instance != null)
            {
                Singleton<LeagueCup>.Instance.OnChangeSignal.RemoveListener(this.OnLeagueChange);
            }
        }

        public void OnTeamSelected(TeamID teamID)
        {
            if (this._championshipController != null)
            {
                this._championshipController.OnGroupAndTeamSelected(this.GroupID, teamID);
            }
        }

        private void OnLeagueChange()
        {
            this.UpdateGraphic();
        }

        private void UpdateGraphic()
        {
            if (this.Background != null)
            {
                if (Singleton<LeagueCup>.Instance.SelectedGroupID == this.GroupID)
                {
                    this.Background.color = this.SelectedColor;
                }
                else
                {
                    this.Background.color = this.BaseColor;
                }
            }
        }
    }
}

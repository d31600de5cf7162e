/*
 * Extends the team button so its team comes from the current league group at a fixed index,
 * refreshing the badge when enabled and on every league change signal. After each redraw, if that
 * team is the league's selected team, it passes its own RectTransform to the
 * TeamSelectorController among its parents so the highlight moves onto this button. The league
 * subscription is added on enable and removed on disable.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.League;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Screens.ChampionshipScreen
{
    public class LeagueTeamPicker : TeamPicker
    {
        [Space(10)]
        public bool GetTeamIDFromGroup = true;

        /// <summary>
        /// Position in the group definition's TeamIds list; it must lie within that list, because
        /// the indexer throws otherwise.
        /// </summary>
        [ConditionalHide("GetTeamIDFromGroup")]
        public int TeamIndex;

        TeamSelectorController _teamSelectorController;

        protected override void Awake()
        {
            base.Awake();

            _teamSelectorController = GetComponentInParent<TeamSelectorController>();

            if(_teamSelectorController==null )
            {
                Debug.LogWarning("[LeagueTeamPicker] TeamSelectorController not found in parent GOs");
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            LeagueCup.Instance.OnChangeSignal.AddListener(OnLeagueChange);
            // Runs once right away so the button shows the current league state without waiting
            // for the next change signal.
            OnLeagueChange();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // The league instance may already be gone when this is disabled, so the listener is
            // removed only if it still exists.
            if (LeagueCup.Instance != null)
            {
                LeagueCup.Instance.OnChangeSignal.RemoveListener(OnLeagueChange);
            }
        }

        void OnLeagueChange()
        {
            UpdateGraphic();
        }

        protected override void UpdateGraphic()
        {
            // The team is resolved first so that the base redraw and the selection check both use
            // the group's team, not the serialized one.
            UpdateTeamID();

            base.UpdateGraphic();

            if (_teamSelectorController != null && TeamID != TeamID.Undefined && LeagueCup.Instance.SelectedTeamID == TeamID)
            {
                _teamSelectorController.SetSelectedTeamTransform(GetComponent<RectTransform>());
            }
        }

        public void UpdateTeamID()
        {
            if (GetTeamIDFromGroup && GroupPicker != null)
            {
                CupGroupDefinition def = LeagueCup.Instance.GetGroupDefinition(GroupPicker.GroupID);

                if (def == null)
                {
                    return;
                }

                // Writes the field rather than the TeamID property, because the setter calls
                // UpdateGraphic, which would call back into this method without end.
                _teamID = def.TeamIds[TeamIndex];

                TeamDefinition def2 = TeamPresets.GetTeamDefinition(TeamID);

                if(UpdateTeamImage && TeamImage != null && def2 != null)
                {
                    TeamImage.sprite = def2.TeamSprite;
                }
            }
        }       
    }
}

/*
 * A button that shows a team's badge and reports its team ID to the GroupPicker found among its
 * parents when clicked. The badge is redrawn on enable and whenever TeamID is assigned. Subclasses
 * override UpdateGraphic to change the team before the drawing step. The click listener is
 * attached only while the button is enabled.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.ChampionshipScreen
{
    /// <summary>
    /// Guarantees that the GetComponent&lt;Button&gt; call in Awake finds a button.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class TeamPicker : MonoBehaviour
    {
        [SerializeField]
        protected TeamID _teamID;

        public TeamID TeamID
        {
            get => _teamID;
            // Assigning through the property always redraws the badge; code that must not trigger
            // a redraw writes _teamID instead.
            set => SetTeamID(value);
        }

        [Space(10)]
        public bool UpdateTeamImage = true;

        [ConditionalHide("UpdateTeamImage")]
        public Image TeamImage;

        Button _button;
        // Atribbutes
        protected GroupPicker GroupPicker;

        // Unity functions
        protected virtual void Awake()
        {
            _button = GetComponent<Button>();
            GroupPicker = GetComponentInParent<GroupPicker>();

            if(GroupPicker == null)
            {
                Debug.LogError("[TeamPicker] GroupPicker not found in parent GOs");
            }
        }

        protected virtual void OnEnable()
        {
            _button.onClick.AddListener(OnClick);
            // Redraws on every enable so the shown badge matches the current team, including the
            // serialized ID on the first enable.
            UpdateGraphic();
        }

        protected virtual void OnDisable()
        {
            _button.onClick.RemoveListener(OnClick);
        }

        protected void OnDestroy()
        {
            TeamImage = null;
            GroupPicker = null;
        }

        protected virtual void OnClick()
        {
            GroupPicker.OnTeamSelected(TeamID);
        }

        void SetTeamID(TeamID teamID)
        {
            _teamID = teamID;
            UpdateGraphic();
        }

        protected virtual void UpdateGraphic()
        {
            if(UpdateTeamImage && TeamImage != null)
            {
                TeamDefinition def = TeamPresets.GetTeamDefinition(TeamID);

                // With no definition for the team, the image keeps whatever sprite it had before.
                if (def != null)
                {
                    TeamImage.sprite = def.TeamSprite;
                }
            }
        }
    }
}

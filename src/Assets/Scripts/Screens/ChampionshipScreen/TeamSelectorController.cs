/*
 * Moves and shows the highlight that marks the league's selected team. Team buttons call
 * SetSelectedTeamTransform, which moves the highlight into that button's parent at the button's
 * anchored position. On enable and on each league change, the highlight is shown only while a team
 * is selected.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.League;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Screens.ChampionshipScreen
{
    public class TeamSelectorController : MonoBehaviour
    {
        public RectTransform Selector;

        [SerializeField]
        [DisableInInspector]
        RectTransform _destTransform;

        void OnEnable()
        {
            LeagueCup.Instance.OnChangeSignal.AddListener(OnLeagueChange);
            OnLeagueChange();
        }

        void OnDisable()
        {
            if (LeagueCup.Instance != null)
            {
                LeagueCup.Instance.OnChangeSignal.RemoveListener(OnLeagueChange);
            }
        }

        public void SetSelectedTeamTransform(RectTransform selectedTransform)
        {
            _destTransform = selectedTransform;

            if (Selector != null)
            {
                // Passing false keeps the local layout values, so the copied anchored position is
                // read in the button's parent space.
                Selector.SetParent(_destTransform.parent, false);
                // In uGUI, earlier siblings draw first, so this keeps the highlight behind the
                // team buttons.
                Selector.SetAsFirstSibling();
                Selector.anchoredPosition = _destTransform.anchoredPosition;
            }
        }

        void OnLeagueChange()
        {
            if (Selector != null)
            {
                Selector.gameObject.SetActive(LeagueCup.Instance.SelectedTeamID != TeamID.Undefined);
            }
        }
    }
}

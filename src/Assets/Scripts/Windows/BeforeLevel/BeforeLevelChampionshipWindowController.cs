using Assets.ExternalAssets.DorlaVia.CupSystem.League;
using Assets.Scripts.Core;
using Assets.Scripts.Windows.Extensions;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.BeforeLevel
{
    // The window before a cup match (WindowID.BeforeLevelChampionship): opened with the match's
    // settings, it shows the player's team with the quality the match gives it, and Play starts
    // the match through the cup.
    public class BeforeLevelChampionshipWindowController : PuppetBaseWindowController
    {
        public BeforeLevelTeamController Team;
        public Button PlayButton;

        private LeagueLevelSetings _settings;

        private void OnEnable()
        {
            PlayButton.onClick.AddListener(OnPlayClicked);
        }

        private void OnDisable()
        {
            PlayButton.onClick.RemoveListener(OnPlayClicked);
        }

        protected internal override void PrepareToOpenWindow(object context)
        {
            _settings = (LeagueLevelSetings)context;
            Team.QualityAddition = _settings.GetPlayerCard(0).Quality - _settings.GetPlayerCard(0).OriginalQuality;
        }

        private void OnPlayClicked()
        {
            CloseWindow();
            Singleton<LeagueCup>.Instance.StartMatch(_settings);
        }
    }
}

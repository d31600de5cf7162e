using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem
{
    // The multiplayer leagues (arenas), unlocked one after another like the campaign's seasons.
    public class MultiplayerLeaguesManager : BaseSoccerCampaignsManager
    {
        public static MultiplayerLeaguesManager Instance { get; private set; }

        public List<SoccerSeason> Leagues = new List<SoccerSeason>();

        private void Awake()
        {
            Instance = this;
            _seasons.Clear();
            _seasons.AddRange(Leagues.ConvertAll<ASeason>(s => s));
        }

        //The leagues are ready once the scene has loaded
        protected override void Start()
        {
            InitializeLinks();
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}

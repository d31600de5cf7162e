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

        //A league match is played against the opponent the server found last
        public override ICampaignLevelSettings GetCampaignLevelSettings(string seasonID, string matchID)
        {
            MultiplayerData.UseNextOpponent();
            return new MultiplayerLevelSettings { SeasonID = seasonID, MatchID = matchID };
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

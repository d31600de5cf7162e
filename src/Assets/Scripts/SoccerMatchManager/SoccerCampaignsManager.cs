/*
 * Campaign manager for the single-player seasons. Awake makes it both the static Instance and the
 * base MainManager, replaces the base season list with the inspector's CampaignSeasons, and starts
 * a match whenever a match is selected; Start then overwrites the season definitions from the
 * server's title data.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.Scripts.Playfab;

namespace Assets.Scripts.SoccerMatchManager
{
    public class SoccerCampaignsManager : BaseSoccerCampaignsManager
    {
        public static SoccerCampaignsManager Instance { get; private set; }

        public List<SoccerSeason> CampaignSeasons = new List<SoccerSeason>();

        private void Awake()
        {
            Instance = this;
            MainManager = this;
            _seasons.Clear();
            _seasons.AddRange(CampaignSeasons.ConvertAll<ASeason>(s => s));
            SignalOnMatchSelected.AddListener((seasonID, matchID) => StartMatch(seasonID, matchID));
        }

        //The seasons are ready once the server's definitions, which the backend loads before the managers start, are in
        protected override void Start()
        {
            ServerSeasonLoader.OverwriteSeasonDefinitionsFromTitleData(PlayfabManager.Instance.TitleData);
        }

        private void OnDestroy()
        {
            // Each reference is cleared only if it still points to this object, so a newer
            // manager's registration survives.
            if (Instance == this)
            {
                Instance = null;
            }
            if (MainManager == this)
            {
                MainManager = null;
            }
        }

        //Views of the latest match follow the progress overwritten from the server
        public void RefreshLatestMatchProperties()
        {
            // NONE still reaches every OnDataChangeEvent listener; the views that listen redraw on
            // any change type.
            DispatchDataChange(CampaignGlobalChangeType.NONE);
        }

        public override ICampaignLevelSettings GetCampaignLevelSettings(string seasonID, string matchID)
        {
            SoccerMatch match = GetSoccerSeasonMatch(seasonID, matchID);
            // An unknown season or match gives null instead of settings.
            if (match == null)
            {
                return null;
            }
            return new CampaignLevelSettings(seasonID, matchID);
        }
    }
}

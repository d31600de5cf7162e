/*
 * Soccer campaign manager that turns a season and match into level settings and starts play.
 * StartCurrentMatch checks that the current match is set and unlocked. StartMatch(seasonID,
 * matchID) then asks the overridable GetCampaignLevelSettings for settings. StartMatch(settings)
 * notifies Playfab, saves the last season and match IDs, logs each assigned card and switches to
 * the level screen. The base Start work is deferred until InitializeLinks is called.
 */
using System;
using UnityEngine;
using Assets.Scripts.Data;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Utils;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Playfab;
using Assets.Scripts.Objects.LeveledCards.Presets;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
	[Serializable]
	public class BaseSoccerCampaignsManager : ACampaignsManager
	{
        public SoccerSeason GetSoccerSeason(string seasonID)
        {
            // An explicit cast, so a season of another type throws InvalidCastException, while
            // null passes through.
            return (SoccerSeason)GetSeason(seasonID);
        }

        public SoccerMatch GetSoccerSeasonMatch(string seasonID, string matchID)
        {
            return (SoccerMatch)GetSeasonMatch(seasonID, matchID);
        }

		public bool StartCurrentMatch()
		{
			string seasonID;
			string matchID;
			// Returns false when there is no current match, when either ID is empty, or when the
			// match is locked.
			if(GetCurrentMatch(out seasonID, out matchID)){
				if(string.IsNullOrEmpty(seasonID) || string.IsNullOrEmpty(matchID)){
					return false;
				}

				ISeasonMatch seasonMatch = GetSeason (seasonID).GetSeasonMatch (matchID);
				if (seasonMatch.IsLocked) {
					return false; //Can't play locked matches
				}

				return StartMatch (seasonID, matchID);
			}
			return false;
		}

        //The differenit campaign system have different ways of starting a match, so this is the null base version of this
        public virtual ICampaignLevelSettings GetCampaignLevelSettings(string seasonID, string matchID)
        {
            // Returning null makes StartMatch(seasonID, matchID) log a warning and return false,
            // so a match starts only through an override that returns settings.
            return null;
        }
        public override bool StartMatch(string seasonID, string matchID)
		{
            ICampaignLevelSettings lvlSettings = GetCampaignLevelSettings(seasonID, matchID);

            if (null == lvlSettings)
            {
				Debug.LogWarningFormat("Unable to get Level settings for {0} {1}", seasonID, matchID);
				return false;
			}

			return StartMatch(lvlSettings);
		}

		public bool StartMatch(ICampaignLevelSettings lvlSettings)
		{
			if (null == lvlSettings) {
				return false;
            }

            //Event for challenges
            Singleton<PlayfabManager>.Instance.OnMatchStarting(lvlSettings as Assets.Scripts.SoccerMatchManager.CampaignLevelSettings);

            // The IDs are persisted before the level screen opens. The card checks below read the
            // same saved data.
            GlobalData.CampaignGlobalData.LastCampID = lvlSettings.SeasonID;
			GlobalData.CampaignGlobalData.LastCampMatchID = lvlSettings.MatchID;
			GlobalData.CampaignGlobalDS.Save ();



            // Track cards usage
            if (GlobalData.CampaignGlobalDS.Data.AttackerEnumID != CardID.Undefined)
            {
                // Each of the four positions is logged only when its enum ID is not
                // CardID.Undefined, so empty slots add no analytics entry.
                GlobalAnalytics.LogPlayerUsedCards(GlobalData.CampaignGlobalDS.Data.AttackerID);
            }
            if (GlobalData.CampaignGlobalDS.Data.DefenderEnumID != CardID.Undefined)
            {
                GlobalAnalytics.LogPlayerUsedCards(GlobalData.CampaignGlobalDS.Data.DefenderID);
            }

            if (GlobalData.CampaignGlobalDS.Data.MidfielderEnumID != CardID.Undefined)
            {
                GlobalAnalytics.LogPlayerUsedCards(GlobalData.CampaignGlobalDS.Data.MidfielderID);
            }

            if (GlobalData.CampaignGlobalDS.Data.GoalKeeperEnumID != CardID.Undefined)
            {
                GlobalAnalytics.LogPlayerUsedCards(GlobalData.CampaignGlobalDS.Data.GoalKeeperID);
            }


            // The settings travel with the screen change, and true is returned once the change is
            // requested.
            Game.ScreenMgr.ChangeScreen (ScreenIDs.LEVEL_SCREEN, lvlSettings);
			return true;
		}

		protected override void Start(){
			//Inheritors will call the InitializeLinks method when they are ready. We don't want to do anything in the base class start method
		}

		public void InitializeLinks(){
			// Runs ACampaignsManager.Start explicitly. Calling this more than once repeats that
			// work.
			base.Start ();
		}
	}
}

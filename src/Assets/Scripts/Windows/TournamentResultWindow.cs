/*
 * Fills a result window from a tournament history record passed as the open context, then logs the
 * gem reward for analytics. PrepareToOpenWindow maps the record's type to one of three serialized
 * TournamentData entries and applies its localization term, token sprite and ribbon color to the
 * assigned views, then shows the gem reward and the rank. The Continue listener is attached in
 * OnEnable and detached in OnDisable, and a click plays a sound and closes the window.
 */
using System;
using Assets.Scripts.Playfab;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Utils.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Utils.I2Utils;
using I2.Loc;
using Assets.Scripts.Data;

namespace Assets.Scripts.Windows
{
	public class TournamentResultWindow : PuppetBaseWindowController
    {
        [Header("Setup")]
        public Button ContinueButton;
        public Text PositionText;
        public CurrencyDisplay RewardDisplay;
        public Localize TournamentText;
        public Image[] Tokens;
        public Image[] Ribbons;

        //Each tournament type has it's own layout
        [Header("Tournaments")]    
        [SerializeField]
        private TournamentData DailyTournament = new TournamentData();
        [SerializeField]
        private TournamentData WeeklyTournament = new TournamentData();
        [SerializeField]
        private TournamentData MonthlyTournament = new TournamentData();
		
		/// <summary>
		/// Per-type look set in the Inspector: the title term, the sprite put on every token image
		/// and the color given to every ribbon image.
		/// </summary>
		[Serializable]
		private class TournamentData
        {
            public I2TermSelector Term;
            public Sprite TokenIcon;
            public Color Color;
        }

        /// <summary>
        /// With a null context nothing changes and no reward is logged; any other context must be a
        /// TournamentHistory or the cast throws. Each view reference is optional and skipped when
        /// unassigned.
        /// </summary>
        protected override internal void PrepareToOpenWindow(object context)
        {
            if(context != null)
            {
                PlayfabManager.TournamentHistory tournamentHistory = (PlayfabManager.TournamentHistory)context;

                TournamentData data = null;
                switch(tournamentHistory.type)
                {
                    case PlayfabManager.TournamentHistory.TournamentType.daily:
                        data = DailyTournament;
                        break;

                    case PlayfabManager.TournamentHistory.TournamentType.weekly:
                        data = WeeklyTournament;
                        break;

                    case PlayfabManager.TournamentHistory.TournamentType.monthly:
                        data = MonthlyTournament;
                        break;

                    // An unknown type is reported and then shown with the daily look, so the
                    // window still gets filled in.
                    default:
                        Debug.LogError("Invalid tournament type!");
                        data = DailyTournament;
                        break;
                }


                //Set our i2 term / text
                if(TournamentText != null)
                {
                    TournamentText.Term = data.Term.Term;
                }

                //Set our token icons for this type
                if(Tokens != null)
                {
                    foreach(var icon in Tokens)
                    {
                        icon.sprite = data.TokenIcon;
                    }
                }

                //Set our ribbon colors for this type
                if(Ribbons != null)
                {
                    foreach(var ribbon in Ribbons)
                    {
                        ribbon.color = data.Color;
                    }
                }
              
                //Set our reward amount
                if(RewardDisplay != null)
                {
                    RewardDisplay.SetCurrency(new CurrencyAmount(CurrencyID.Diamonds, tournamentHistory.reward));
                }

                //Set our position 
                if (PositionText != null)
                {
                    // The rank follows a hash sign, so rank 3 reads #3.
                    PositionText.text = "#" + tournamentHistory.rank;
                }
                
                // The analytics label joins the reward context name with the rank, so a daily
                // result at rank 3 is logged as tournament_daily_3. This runs on every open with a
                // context, so each such open logs the reward again.
                GlobalAnalytics.LogReward("gems", "tournament_gems", tournamentHistory.reward, GetTournamentType(tournamentHistory.type).ToString() + tournamentHistory.rank);                
            }
        }

        /// <summary>
        /// Adding here and removing in OnDisable keeps one listener while the window is active;
        /// without the removal each re-enable would add another, and one click would play the sound
        /// and close the window several times.
        /// </summary>
        private void OnEnable()
        {
            if (ContinueButton != null)
            {
                ContinueButton.onClick.AddListener(OnContinueClick);
            }
        }

        private void OnDisable()
        {
            if (ContinueButton != null)
            {
                ContinueButton.onClick.RemoveListener(OnContinueClick);
            }
        }   

        private void OnContinueClick()
        {    
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            CloseWindow();
        }

        /// <summary>
        /// Only daily and weekly are matched; every other value, monthly included, maps to the
        /// monthly context.
        /// </summary>
        private RewardContext GetTournamentType(PlayfabManager.TournamentHistory.TournamentType tType)
        {
            switch(tType)
            {
                case PlayfabManager.TournamentHistory.TournamentType.daily:
                    return RewardContext.tournament_daily_;
                case PlayfabManager.TournamentHistory.TournamentType.weekly:
                    return RewardContext.tournament_weekly_;
            }
            
            return RewardContext.tournament_monthly_;
        }
    }
}

/*
 * Previews a card's upgrade from its current level to the next. PrepareToOpenWindow caches the
 * card, and UpdateVisual fills in the starting values and the gains. Signals from the animation
 * events start coroutines that count damage and health up and the card cost down to zero. Skipping
 * speeds up the animator and cuts running counts short. The continue signal restores the normal
 * speed and hands control to the album tutorial. TutorialAlbumBtnWindowCallback closes this and
 * the upgrade window, goes home, and records the tutorial step.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.View.Window;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Windows.Tutorial;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Card = Assets.Scripts.Objects.LeveledCards.Card;

namespace Assets.Scripts.Windows
{
	using ExternalAssets.DorlaVia.View.Window;


	/// <summary> Dedicated window controller for PlayerUpgradeWindow. </summary>
	public class PlayerUpgradeWindowController : DefaultWindowController
	{
	
		public CardDetailStat Health;
		public CardDetailStat Damage;
		public Text LevelText;
		public Text CardCount;

		public CardController CardController;


		public Button CloseButton;
		public Button SkipButton;
		public Button ContinueButton;

		public GameObject NewAbility;
		public UpgradingAnimEvents events;
		public Text Name;
		public Animator UpgradingAnim;
		public TutorialAlbumController AlbumController;

		/// <summary>
		/// Animator speed used while skipping. Continuing resets it to 1.
		/// </summary>
		public float SkipSpeedMultiplier = 5f;
	
		/// <summary>
		/// Stats at the current and the next level. UpdateVisual fills them, and the count
		/// coroutines read them.
		/// </summary>
		private CardUpgradeConstants.FighterLevelStats _statsBefore;
		private CardUpgradeConstants.FighterLevelStats _statsNow;
		private int _neededCard;
		private int _numCard;
		private Card _card;
	
		/// <summary>
		/// Listeners are paired with removals in OnDisable. The skip button is shown again on each
		/// enable because skipping and continuing hide it.
		/// </summary>
		private void OnEnable()
		{
			if (events)
			{
				events.SignalOnBonusStrenght.AddListener(ShowStrenght);
				events.SignalOnShowedBonusHealth.AddListener(ShowHealth);
				events.SignalOnCardNum.AddListener(ShowCardSum);
				events.SignalOnContinueButton.AddListener(OnContinueButtonShown);
			}

            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OncloseClick);
            }

            if (SkipButton != null)
            {
                SkipButton.gameObject.SetActive(true);
                SkipButton.onClick.AddListener(SkipAnimation);
            }
        }

		private void OnDisable()
		{
			if (events)
			{
				events.SignalOnBonusStrenght.RemoveListener(ShowStrenght);
				events.SignalOnShowedBonusHealth.RemoveListener(ShowHealth);
				events.SignalOnCardNum.RemoveListener(ShowCardSum);
				events.SignalOnContinueButton.RemoveListener(OnContinueButtonShown);
			}

            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveListener(OncloseClick);
            }

            if (SkipButton != null)
            {
                SkipButton.onClick.RemoveListener(SkipAnimation);
            }
        }

        /// <summary>
        /// Closes this window and the upgrade window, triggers the home-button tutorial step, and
        /// saves AlbumTutorial4Played as completed.
        /// </summary>
        public void TutorialAlbumBtnWindowCallback(WindowDetail wd, object context)
        {
            OncloseClick();
            WindowManager.Instance.CloseWindow(WindowID.UpgradeWindow);
            FindObjectOfType<Graphic.Navigation.NavigationBarController>().TutorialOnHomeClicked();

            GlobalData.HintsData.TutorialCompleted(new List<string>() { "AlbumTutorial4Played" });
            GlobalData.HintsData.Save();
        }

        private void OncloseClick()
		{
			CloseWindow();
		}
	
		private void UpdateVisual()
		{
			CardController.LinkCard(_card.CardID);
		
			// Previews exactly one level ahead. A card at level 3 compares level 3 stats with
			// level 4 stats and shows 4.
			int addition = 1;
		
			int lvl = _card.Data.Level;
			Name.text = _card.Definition.GetLocalizedName();
		
		
			_statsBefore = CardUpgradeConstants.GetFighterLevelStats(_card.CardID, lvl);
		
			lvl += addition;

			_statsNow = CardUpgradeConstants.GetFighterLevelStats(_card.CardID, lvl);
		
			LevelText.text = lvl.ToString();
		
			// The new-ability badge appears only when the ability unlocks at exactly the new
			// level.
			NewAbility.SetActive((_card.Definition.SpecialAbilityFromLevel==lvl));
		
			// The card cost for the new level, which ShowCardSum counts down to 0.
			_neededCard = CardUpgradeConstants.GetNeededCardsForLevelUpgrade(lvl);
			_numCard = _card.Data.NumOfCardsOwned;
		
			CardCount.text = _neededCard.ToString();
		
			Health.SetValue(Mathf.RoundToInt(_statsBefore.Health));
			// Each gain is taken from rounded values so it matches the shown numbers. A health of
			// 104.6 rises to 111.2, showing 105 plus 6.
			Health.SetAddition(Mathf.RoundToInt(_statsNow.Health)-Mathf.RoundToInt(_statsBefore.Health));
			
			Damage.SetValue(Mathf.RoundToInt(_statsBefore.Damage));
			Damage.SetAddition(Mathf.RoundToInt(_statsNow.Damage)-Mathf.RoundToInt(_statsBefore.Damage));
		}
	
		/// <summary> Prepare entered data to be displayed (before opening this window). </summary>
		/// <param name="content">object that should be prepared</param>
		protected internal override void PrepareToOpenWindow(object content)
		{
			// Content of any other type leaves the window unfilled.
			if (content is CardID)
			{
				CardID id = (CardID)content;
				_card = Card.GetCachedCard(id);
				UpdateVisual();
			}
		}
	
		private void ShowStrenght()
		{
			StartCoroutine(LerpValue(_statsBefore.Damage, _statsNow.Damage , 1, Damage));
		}

		private void ShowCardSum()
		{
			StartCoroutine(LerpValue(_neededCard, 0, 0.75f, null, CardCount));
		}
	
		private void ShowHealth()
		{
			StartCoroutine(LerpValue(_statsBefore.Health, _statsNow.Health , 1, Health));
		}
	
		private IEnumerator LerpValue(float startValue, float endValue, float time, CardDetailStat label, Text textLabel = null)
		{
			float start = Time.time;
	
			// The loop ends after the given time or once the skip button is hidden, and the end
			// value is then always written. With a time of 1, the value is halfway after 0.5
			// seconds.
			while (Time.time - start < time && ((SkipButton == null) || SkipButton.gameObject.activeSelf))
			{
				float lerp = (Time.time - start) / time;
	
				float value = Mathf.Lerp(startValue, endValue, lerp);
				if (textLabel != null)
				{
					textLabel.text = Mathf.RoundToInt(value).ToString();
				}
				if (label != null)
				{
					label.SetValue(Mathf.RoundToInt(value));
				}
				yield return null;
			}
			if (label != null)
			{
				label.SetValue(Mathf.RoundToInt(endValue));
			}
			if (textLabel != null)
			{
				textLabel.text = Mathf.RoundToInt(endValue).ToString();
			}
		}

		private void SkipAnimation()
		{
			if (SkipButton != null)
			{
				SkipButton.gameObject.SetActive(false);
			}
			// Later animation events arrive sooner, and any running counts end on their next frame
			// because the skip button is now hidden.
			UpgradingAnim.speed = SkipSpeedMultiplier;
		}

		private void OnContinueButtonShown()
		{
			if (SkipButton != null)
			{
				SkipButton.gameObject.SetActive(false);
			}
			UpgradingAnim.speed = 1;

            // Receives this controller when the tutorial starts.
            AlbumController.InitializeTutorial(this);
		}
	}
}

/*
 * Drives one card widget. It links a card ID, reads that card's cached data and presets, and
 * switches the bound view's shadow, lock, level, progress bar, class icon and quality text to
 * match the card's state. Context flags set before linking (album, team, before/after level,
 * leagues window, opponent) decide whether the card's change event is subscribed, whether clicks
 * are handled and which action buttons appear. OnEnable and OnDisable pair the listener
 * registration on the view's buttons, and LinkCard followed by UpdateView rebuilds the display,
 * first deriving State and then applying it. User actions leave through two static signals shared
 * by every instance, and each dispatch carries the sending controller.
 */
using System;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Cards;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Screens.AlbumScreen;
using static Assets.Scripts.Windows.UpgradeCardController;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Graphic.LeveledCards
{
    public class CardController : MonoBehaviour
    {
        /// <summary>
        /// Actions reported through SignalOnCardAction. Remove is dispatched only while more than
        /// one team slot is occupied, and ShowUpgrade only after the upgrade window has been
        /// opened.
        /// </summary>
        public enum CardAction
        {
            Use,
            Remove,
            SelectForGame,
            ShowUpgrade
        }

        /// <summary>
        /// Static, so a single signal serves all controllers and listeners tell cards apart by the
        /// controller argument; SelectCard and UseCard dispatch it.
        /// </summary>
        private static readonly Signal<CardController> _signalOnCardClick
            = new Signal<CardController>();
        public static Signal<CardController> SignalOnCardClick
        {
            get { return _signalOnCardClick; }
        }

        /// <summary>
        /// Static action signal shared by all controllers; the enum value tells listeners which
        /// button or step produced it.
        /// </summary>
        private static readonly Signal<CardController, CardAction> _signalOnCardAction
            = new Signal<CardController, CardAction>();
        public static Signal<CardController, CardAction> SignalOnCardAction
        {
            get { return _signalOnCardAction; }
        }

        /// <summary>
        /// When true, UpdateView draws from the preset definition and _opponentLevel instead of the
        /// player's cached card, and OnEnable skips attaching the click handler.
        /// </summary>
        public bool OpponentCard = false;

        /// <summary>
        /// Overwritten by DetermineState from the campaign team slots each time an unlocked, owned
        /// card is redrawn, so an inspector value holds only until then.
        /// </summary>
        [Space(5)] public bool InTeam = false;

        /// <summary>
        /// Blocks the card-change subscription in LinkCard and UnlinkPlayer and keeps the Remove
        /// button hidden.
        /// </summary>
        public bool InBeforeLevel = false;

        /// <summary>
        /// Cards shown after a level get no click handler on enable, never take the InTeam state
        /// and never show Remove.
        /// </summary>
        public bool InAfterLevel = false;

        /// <summary>
        /// In this context locked cards keep their rarity animation, and UpdateView hides progress,
        /// lock, shadow, level and not-found elements after every redraw.
        /// </summary>
        public bool InLeaguesWindow = false;

        public bool InAlbum = true;

        /// <summary>
        /// Computed in the Active branch of SetState as owned count ≥ count needed for the next
        /// level; it picks the Upgrade button over the Info button.
        /// </summary>
        public bool ReadyToUpgrade = false;

        /// <summary>
        /// Set true by SetState once the card is no longer upgradable; while true the Upgrade
        /// button stays hidden even if ReadyToUpgrade is set.
        /// </summary>
        public bool MaxLevel = false;

        [Space(5)]
        public CardView View;

        public CardID LinkedCardID;
        /// <summary>
        /// Guards View.OnClickEvent so SelectCard is subscribed at most once and unsubscribed only
        /// when it was subscribed.
        /// </summary>
        private bool _clickEventAttached;

        public CardState State = CardState.Locked;
        /// <summary>
        /// Lets SelectCardForGame act once until DeselectCardForGame clears it.
        /// </summary>
        private bool _selectedForGame = false;
        /// <summary>
        /// Set by SelectCard and cleared by DeSelectCard; while set on an Active card, UpdateView
        /// keeps the Info/Upgrade buttons in step with upgrade readiness.
        /// </summary>
        private bool _selectedInAlbum = false;

        [Space(5)]
        public float BeforeLevelSelOffset = 17f;

        /// <summary>
        /// -1 means no override.
        /// </summary>
        private int _qualityValueOverride = -1;
        public int QualityValueOverride
        {
            get { return _qualityValueOverride; }
            // Writes the text at once: a value ≥ 0 is shown as is, a negative value falls back to
            // the linked card's computed quality.
            set
            {
                _qualityValueOverride = value;
                UpdatQualityValue();
            }
        }

        /// <summary>
        /// Level shown on opponent cards, set by SetAsOpponentCard; a value ≤ 0 hides the level
        /// number.
        /// </summary>
        private int _opponentLevel;
        private AlbumCardsStack _parentAlbumStack;

        /// <summary>
        /// When true, a click on an Active card goes straight to the upgrade window instead of
        /// showing the action buttons.
        /// </summary>
        public bool OnClickOpensUpgradeWindow = false;

        /// <summary>
        /// Maps onto the view button's enabled flag; reads false when the view or its button is
        /// missing, and the setter then does nothing.
        /// </summary>
        public bool Interactable
        {
            get
            {
                return (View != null) &&
                       (View.Button != null) &&
                       View.Button.enabled;
            }
            set
            {
                if ((View != null) &&
                    (View.Button != null))
                {
                    View.Button.enabled = value;
                }
            }
        }

        //-------------------------------------------------------------
        private void OnEnable()
        {
            // Opponent and after-level cards get no click handler, so tapping them does nothing,
            // but their button listeners are still added.
            if (View != null)
            {
                if (!OpponentCard &&
                    !InAfterLevel)
                {
                    AttachClickEvent();
                }

                if (View.InfoButton != null)
                {
                    View.InfoButton.onClick.AddListener(OnInfoUpgradeButtonClicked);
                }
                if (View.UpgradeButton != null)
                {
                    View.UpgradeButton.onClick.AddListener(OnInfoUpgradeButtonClicked);
                }
                if (View.UseButton != null)
                {
                    View.UseButton.onClick.AddListener(OnUseButtonClicked);
                }
                if (View.RemoveButton != null)
                {
                    View.RemoveButton.onClick.AddListener(OnRemoveButtonClicked);
                }
            }
        }

        //-------------------------------------------------------------
        private void OnDisable()
        {
            if (View != null)
            {
                // Guarded by _clickEventAttached, so it does nothing when OnEnable skipped the
                // attach.
                DeattachClickEvent();

                if (View.InfoButton != null)
                {
                    View.InfoButton.onClick.RemoveListener(OnInfoUpgradeButtonClicked);
                }
                if (View.UpgradeButton != null)
                {
                    View.UpgradeButton.onClick.RemoveListener(OnInfoUpgradeButtonClicked);
                }
                if (View.UseButton != null)
                {
                    View.UseButton.onClick.RemoveListener(OnUseButtonClicked);
                }
                if (View.RemoveButton != null)
                {
                    View.RemoveButton.onClick.RemoveListener(OnRemoveButtonClicked);
                }
            }
        }

        //-------------------------------------------------------------
        public void AttachClickEvent()
        {
            // Without this flag a second call would subscribe SelectCard twice and each click
            // would run it twice.
            if (!_clickEventAttached)
            {
                View.OnClickEvent += SelectCard;
                _clickEventAttached = true;
            }
        }

        //-------------------------------------------------------------
        public void DeattachClickEvent()
        {
            if (_clickEventAttached)
            {
                View.OnClickEvent -= SelectCard;
                _clickEventAttached = false;
            }
        }

        //-------------------------------------------------------------
        public void SetAsOpponentCard(int level)
        {
            // Only records the level and the flag; nothing is redrawn until UpdateView runs.
            _opponentLevel = level;
            OpponentCard = true;
        }

        //-------------------------------------------------------------
        public void LinkCard(CardID cardID)
        {
            // CardID.Undefined is ignored, leaving the previous link and view as they were.
            if (cardID != CardID.Undefined)
            {
                // Drops the old card's change subscription first, so that card's changes stop
                // redrawing this controller.
                UnlinkPlayer();

                LinkedCardID = cardID;

                // Same condition as in UnlinkPlayer, so the later removal matches this
                // subscription as long as the context flags do not change in between.
                if (!InBeforeLevel &&
                    (InAlbum || InTeam || InLeaguesWindow))
                {
                    var card = Card.GetCachedCard(LinkedCardID);
                    if (card != null)
                    {
                        card.OnPlayerChange += OnPlayerChanged;
                    }
                }

                UpdateView();
            }
        }

        //-------------------------------------------------------------
        public void LinkSelf()
        {
            // Works because LinkCard holds the ID in its parameter before UnlinkPlayer clears
            // LinkedCardID; the result is a fresh subscription and a redraw.
            LinkCard(LinkedCardID);
        }

        //-------------------------------------------------------------
        public void UnlinkPlayer()
        {
            if (!InBeforeLevel &&
                (InAlbum || InTeam  || InLeaguesWindow))
            {
                var card = Card.GetCachedCard(LinkedCardID);
                if (card != null)
                {
                    card.OnPlayerChange -= OnPlayerChanged;
                }
            }

            LinkedCardID = CardID.Undefined;
        }

        //-------------------------------------------------------------
        public void UpdateView()
        {
            // Card visuals are touched only with a linked ID, but the button refresh and the
            // leagues-window hiding below still run without one.
            if ((LinkedCardID != CardID.Undefined) &&
                (View != null))
            {
                var cardDef = LeveledCardPresets.Instance.GetCardDefinition(LinkedCardID);
                View.AvatarController.SetPlayer(cardDef.AvatarDefinition);

                if (View.CardBackground != null)
                {
                    View.CardBackground.sprite =
                        LeveledCardPresets.Instance.GetBackgroundSprite(cardDef.RarityTag);
                }

                // Value for the animator; a locked card outside the leagues window sends 0
                // whatever its rarity tag, while in the leagues window it keeps its tag's value.
                int rarity = (int)cardDef.RarityTag;
                if (!OpponentCard)
                {
                    var cachedCard = Card.GetCachedCard(LinkedCardID);
                    // DetermineState must run first, because SetState branches on the State it
                    // sets.
                    DetermineState(cachedCard);
                    SetState(cachedCard);
                    
                    if (!cachedCard.Unlocked && !InLeaguesWindow)
                    {
                        rarity = 0;
                    }

                    if (View.RibbonNew != null)
                    {
                        View.RibbonNew.SetActive(cachedCard.Data.NewCard);
                    }
                }
                else
                {
                    // Opponent cards are drawn from the definition alone, and State is left
                    // unchanged.
                    SetState(cardDef, _opponentLevel);
                }




                if (View.RarityAnimator != null)
                {
                    View.RarityAnimator.SetInteger("Rarity", rarity);
                }
                else
                {
                    Debug.LogWarning("Rarity animator not assigned!");
                }
            }

            // SetState above may have changed ReadyToUpgrade or MaxLevel, so an open selection's
            // Info/Upgrade buttons are refreshed here.
            if ((State == CardState.Active) &&
                _selectedInAlbum)
            {
                if (View.InfoButton != null)
                {
                    View.InfoButton.gameObject.SetActive(!ReadyToUpgrade);
                }
                if (View.UpgradeButton != null)
                {
                    View.UpgradeButton.gameObject.SetActive(ReadyToUpgrade && !MaxLevel);
                }
            }

            // Runs after the state has been applied, so these elements stay hidden in the leagues
            // window whatever SetState turned on.
            if (InLeaguesWindow)
            {
                if(View.ProgressBar != null)
                {
                    View.ProgressBar.gameObject.SetActive (false);
                }
                if(View.LockGO != null)
                {
                    View.LockGO.gameObject.SetActive (false);
                }
                if(View.ShadowImage != null)
                {
                    View.ShadowImage.gameObject.SetActive (false);
                }
                if(View.LevelTextGO != null)
                {
                    View.LevelTextGO.gameObject.SetActive (false);
                }
                if(View.NotFoundGO != null)
                {
                    View.NotFoundGO.gameObject.SetActive (false);
                }
            }
        }

        //-------------------------------------------------------------
        public void SetDefaultState()
        {
            // Gives the NonActive look of SetState and also hides the selector, buttons, class
            // icon and in-team mark; State itself is not changed.
            if (View.ShadowImage != null)
            {
                View.ShadowImage.gameObject.SetActive(true);
            }
            if (View.QualityText != null)
            {
                View.QualityText.gameObject.SetActive(false);
            }
            if (View.LevelTextGO != null)
            {
                View.LevelTextGO.SetActive(false);
            }
            if (View.ProgressBar != null)
            {
                View.ProgressBar.gameObject.SetActive(false);
            }
            if (View.NotFoundGO != null)
            {
                View.NotFoundGO.gameObject.SetActive(true);
            }
            if (View.Selector != null)
            {
                View.Selector.gameObject.SetActive(false);
            }
            if (View.ButtonsRoot != null)
            {
                View.ButtonsRoot.SetActive(false);
            }
            if (View.ClassImage != null)
            {
                View.ClassImage.gameObject.SetActive(false);
            }
            if (View.InTeamImage != null)
            {
                View.InTeamImage.gameObject.SetActive(false);
            }
        }

        //-------------------------------------------------------------
        public void OverrideQualityInfo(PlayerClassTag position)
        {
            // Shows the stat for a given class in place of the card's own: the icon and the number
            // switch to that class, using the player's current level or, for opponents,
            // _opponentLevel.
            if (View.ClassImage != null)
            {
                View.ClassImage.gameObject.SetActive(true);
                View.ClassImage.sprite =
                        LeveledCardPresets.Instance.GetPlayerClassSprite(position);
            }
            if(View.QualityText != null)
            {
                if (!OpponentCard)
                {
                    Card player = Card.GetCachedCard(LinkedCardID);
                    // SetQualityText throws for a class tag outside its four handled cases.
                    View.QualityText.text = SetQualityText(CardUpgradeConstants.GetLevelStats(player, player.Data.Level), position).ToString();
                }
                else
                {
                    View.QualityText.text = SetQualityText(CardUpgradeConstants.GetLevelStats(LinkedCardID, _opponentLevel), position).ToString();
                }
                View.QualityText.gameObject.SetActive(true);
            }
        }

        //-------------------------------------------------------------
        public void SelectCardForGame()
        {
            // CardUtils.SelectCard runs before the signal, so listeners see the card already
            // selected; the flag stops repeated calls from dispatching again.
            if (!_selectedForGame)
            {
                CardUtils.SelectCard(LinkedCardID);
                _signalOnCardAction.Dispatch(
                    this, CardAction.SelectForGame);

                _selectedForGame = true;
            }
        }

        //-------------------------------------------------------------
        public void DeselectCardForGame()
        {
            _selectedForGame = false;
        }

        //-------------------------------------------------------------
        private void DetermineState(Card card)
        {
            // Unlocked and owned gives InTeam when the card fills a campaign team slot while shown
            // in the album and not after a level, otherwise Active. Unlocked but not owned gives
            // NonActive; anything not unlocked gives Locked. Example: an owned card in the
            // alternate defender slot viewed in the album is InTeam, and the same card on the
            // after-level screen is Active.
            if (card.Unlocked &&
                card.Data.Owned)
            {
                InTeam = IsInTeam();

                if (InTeam && InAlbum && !InAfterLevel)
                {
                    State = CardState.InTeam;
                }
                else
                {
                    State = CardState.Active;
                }
            }
            else if (card.Unlocked &&
                     !card.Data.Owned)
            {
                State = CardState.NonActive;
            }
            else
            {
                State = CardState.Locked;
            }
        }

        //-------------------------------------------------------------
        private void SetState(Card player)
        {
            // Active: stats, class icon, level and progress visible, shadow, lock and in-team mark
            // hidden.
            if (State == CardState.Active)
            {
                if (View.ShadowImage != null)
                {
                    View.ShadowImage.gameObject.SetActive(false);
                }
                if (View.ClassImage != null)
                {
                    View.ClassImage.gameObject.SetActive(true);
                    View.ClassImage.sprite =
                            LeveledCardPresets.Instance.GetPlayerClassSprite(player.Definition.ClassTag);
                }
                if (View.QualityText != null)
                {
                    View.QualityText.text = SetQualityText(
                        CardUpgradeConstants.GetLevelStats(player, player.Data.Level), player.Definition.ClassTag).ToString();
                    View.QualityText.gameObject.SetActive(true);
                }
                if (View.LevelTextGO != null)
                {
                    View.LevelTextGO.SetActive(true);
                }
                if (View.ProgressBar != null)
                {
                    // Example: 7 cards owned and 10 needed for the next level give a 7/10 bar with
                    // ReadyToUpgrade false; at 10 owned it turns true.
                    if (CardUpgradeConstants.IsUpgradable(player))
                    {
                        int ownedCount = player.Data.NumOfCardsOwned;
                        // The count needed is for the next level, hence Level + 1.
                        int neededCount = CardUpgradeConstants.GetNeededCardsForLevelUpgrade(player.Data.Level+1);
                        View.ProgressBar.SetupProgressBar(ownedCount, neededCount);
                        ReadyToUpgrade = (ownedCount >= neededCount);
                    }
                    else
                    {
                        View.ProgressBar.SetProgressBarToMax();
                        ReadyToUpgrade = false;
                        MaxLevel = true;
                    }
                    View.ProgressBar.gameObject.SetActive(true);
                }
                if (View.NotFoundGO != null)
                {
                    View.NotFoundGO.gameObject.SetActive(false);
                }
                // Color * float scales all four channels, so a rarity color channel of 0.4 becomes
                // 0.8 and one above 0.5 goes past 1.
                Color backgroundColor = 2.0f * LeveledCardPresets.Instance.GetBackgroundColor(player.Definition.RarityTag);
                if (View.LevelNumText != null)
                {
                    View.LevelNumText.text = player.Data.Level.ToString();
                    // The level tint is applied only when both level texts exist.
                    if (View.LevelLabelText != null)
                    {
                        View.LevelNumText.color = backgroundColor;
                        View.LevelLabelText.color = backgroundColor;
                    }
                }
                if (View.LockGO != null)
                {
                    View.LockGO.gameObject.SetActive(false);
                }
                if (View.InTeamImage != null)
                {
                    View.InTeamImage.gameObject.SetActive(false);
                }
            }
            else if (State == CardState.NonActive)
            {
                // Unlocked but not owned: shadowed, with the not-found marker and no stats.
                if (View.ShadowImage != null)
                {
                    View.ShadowImage.gameObject.SetActive(true);
                }
                if (View.QualityText != null)
                {
                    View.QualityText.gameObject.SetActive(false);
                }
                if (View.LevelTextGO != null)
                {
                    View.LevelTextGO.SetActive(false);
                }
                if (View.ProgressBar != null)
                {
                    View.ProgressBar.gameObject.SetActive(false);
                }
                if (View.NotFoundGO != null)
                {
                    View.NotFoundGO.gameObject.SetActive(true);
                }
                if (View.LockGO != null)
                {
                    View.LockGO.gameObject.SetActive(false);
                }
            }
            else if (State == CardState.Locked)
            {
                // Locked: lock shown, not-found marker hidden, and the arena it becomes available
                // from is written when a definition exists.
                if (View.ShadowImage != null)
                {
                    View.ShadowImage.gameObject.SetActive(true);
                }
                if (View.QualityText != null)
                {
                    View.QualityText.gameObject.SetActive(false);
                }
                if (View.LevelTextGO != null)
                {
                    View.LevelTextGO.SetActive(false);
                }
                if (View.ProgressBar != null)
                {
                    View.ProgressBar.gameObject.SetActive(false);
                }
                if (View.NotFoundGO != null)
                {
                    View.NotFoundGO.gameObject.SetActive(false);
                }
                if (View.LockGO != null)
                {
                    View.LockGO.gameObject.SetActive(true);
                }
                if (View.OpenFromCmp != null)
                {
                    var defenition = player.Definition;
                    if (defenition != null)
                    {
                        View.OpenFromCmp.text = defenition.AvailableFromArena.ToString();
                    }
                }
            }
            else
            {
                // Reached from DetermineState only as InTeam: stats and the in-team mark are
                // shown, the progress bar is hidden, and ReadyToUpgrade is not recomputed here.
                if (View.ShadowImage != null)
                {
                    View.ShadowImage.gameObject.SetActive(true);
                }
                if (View.ClassImage != null)
                {
                    View.ClassImage.gameObject.SetActive(true);
                    View.ClassImage.sprite =
                            LeveledCardPresets.Instance.GetPlayerClassSprite(player.Definition.ClassTag);
                }
                if (View.QualityText != null)
                {
                    View.QualityText.text = SetQualityText(
                        CardUpgradeConstants.GetLevelStats(player, player.Data.Level), player.Definition.ClassTag).ToString();
                    View.QualityText.gameObject.SetActive(true);
                }
                if (View.LevelTextGO != null)
                {
                    View.LevelTextGO.SetActive(true);
                }
                if (View.ProgressBar != null)
                {
                    View.ProgressBar.gameObject.SetActive(false);
                }
                if (View.NotFoundGO != null)
                {
                    View.NotFoundGO.gameObject.SetActive(false);
                }
                if (View.LevelNumText != null)
                {
                    View.LevelNumText.text = player.Data.Level.ToString();
                }
                if (View.InTeamImage != null)
                {
                    View.InTeamImage.gameObject.SetActive(true);
                }
            }
        }

        //-------------------------------------------------------------
        private void SetState(CardDefinition cardDefinition, int level)
        {
            // Opponent cards show class and level only; quality text, progress bar and lock are
            // left as they were.
            if (View.ShadowImage != null)
            {
                View.ShadowImage.gameObject.SetActive(false);
            }
            if (View.ClassImage != null)
            {
                View.ClassImage.gameObject.SetActive(true);
                View.ClassImage.sprite =
                        LeveledCardPresets.Instance.GetPlayerClassSprite(cardDefinition.ClassTag);
            }
            if (View.LevelTextGO != null)
            {
                View.LevelTextGO.SetActive(true);
            }
            if (View.NotFoundGO != null)
            {
                View.NotFoundGO.gameObject.SetActive(false);
            }
            if (View.LevelNumText != null)
            {
                // A level of 0 or less hides the number instead of showing it.
                if (level > 0)
                {
                    View.LevelNumText.enabled = true;
                    View.LevelNumText.text = level.ToString();
                }
                else
                {
                    View.LevelNumText.enabled = false;
                }
            }
        }

        //-------------------------------------------------------------
        private int SetQualityText(CardUpgradeConstants.LevelStats stats, PlayerClassTag position)
        {
            // Returns the single stat that stands for the class (Attack, Defense, Speed or Goal);
            // the callers write it to the text. Any other tag throws.
            switch (position)
            {
                case PlayerClassTag.Attack:
                    return stats.Attack;
                case PlayerClassTag.Tank:
                    return stats.Defense;
                case PlayerClassTag.Assassin:
                    return stats.Speed;
                case PlayerClassTag.Support:
                    return stats.Goal;
                default:
                    throw new ArgumentOutOfRangeException("position");
            }
        }

        //-------------------------------------------------------------
        private void OnPlayerChanged(Card player, CardChangeType changeType)
        {
            // Every change type leads to a full redraw.
            UpdateView();
        }

        //-------------------------------------------------------------
        private void UpdatQualityValue()
        {
            // Uses CardQualityUtils instead of the level stats that SetState shows, and leaves the
            // text unchanged when there is no override and no linked card.
            if(QualityValueOverride >= 0)
            {
                View.QualityText.text = QualityValueOverride.ToString();
            }
            else if(LinkedCardID != CardID.Undefined)
            {
                View.QualityText.text = CardQualityUtils.GetPlayerQuality(LinkedCardID).ToString();
            }
        }

        //-------------------------------------------------------------
        public void DeSelectCard()
        {
            // Only an existing selection is undone; the buttons root is hidden only if it is
            // currently active in the hierarchy.
            if (_selectedInAlbum)
            {
                _selectedInAlbum = false;
                if ((View.ButtonsRoot != null) &&
                    View.ButtonsRoot.activeInHierarchy)
                {
                    View.ButtonsRoot.SetActive(false);
                }
                if (View.Selector != null)
                {
                    View.Selector.SetActive(false);
                }
            }
        }

        //-------------------------------------------------------------
        public void UseCard()
        {
            // Unlike SelectCard, this dispatches the click signal and shows the selector without
            // showing buttons or setting _selectedInAlbum.
            SignalOnCardClick.Dispatch(this);

            if (View.Selector != null)
            {
                View.Selector.SetActive(true);
            }

            CardData card = CardData.GetCachedCardData(LinkedCardID);

            // The new-card flag is cleared and saved only when set, so repeated taps do not save
            // each time.
            if (card != null &&
                card.NewCard)
            {
                card.NewCard = false;
                GlobalData.LeveledCardsDS.Save();
            }
        }

        //-------------------------------------------------------------
        public void SelectCard()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // Only an Active card not yet selected, on a controller not set to open the upgrade
            // window, shows its action buttons. InTeam, NonActive and Locked cards, a second tap
            // and the flag all take the else path to the upgrade window.
            if ((State == CardState.Active) &&
                !_selectedInAlbum &&
                !OnClickOpensUpgradeWindow)
            {
                SignalOnCardClick.Dispatch(this);

                if (View.ButtonsRoot != null)
                {
                    View.ButtonsRoot.SetActive(true);
                }

                if (View.InfoButton != null)
                {
                    View.InfoButton.gameObject.SetActive(!ReadyToUpgrade);
                }
                if (View.UpgradeButton != null)
                {
                    View.UpgradeButton.gameObject.SetActive(ReadyToUpgrade && !MaxLevel);
                }

                if (View.UseButton != null)
                {
                    // Use is offered only for cards not already in the team.
                    View.UseButton.gameObject.SetActive(!InTeam);
                }

                if (View.RemoveButton != null)
                {
                    // Requires at least two occupied slots, so the last card cannot be removed:
                    // one occupied slot hides Remove, two show it.
                    View.RemoveButton.gameObject.SetActive(InTeam && !InBeforeLevel && !InAfterLevel && (CardUtils.GetNumOfOccupiedTeamSlots() > 1));
                }

                if (View.Selector != null)
                {
                    View.Selector.SetActive(true);
                }

                CardData card = CardData.GetCachedCardData(LinkedCardID);

                if (card != null &&
                    card.NewCard)
                {
                    card.NewCard = false;
                    GlobalData.LeveledCardsDS.Save();
                }
            }
            else
            {
                OpenUpgradeWindow();
                CardData card = CardData.GetCachedCardData(LinkedCardID);

                if (card != null &&
                    card.NewCard)
                {
                    card.NewCard = false;
                    GlobalData.LeveledCardsDS.Save();
                }
            }
            // Set on both paths, so after the upgrade window opens, later taps also open it until
            // DeSelectCard clears the flag.
            _selectedInAlbum = true;

        }

        //-------------------------------------------------------------
        private void OnInfoUpgradeButtonClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            OpenUpgradeWindow();
        }

        //-------------------------------------------------------------
        private void OnUseButtonClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // The buttons close before the Use signal goes out.
            if (View.ButtonsRoot != null)
            {
                View.ButtonsRoot.SetActive(false);
            }
            _signalOnCardAction.Dispatch(
                    this, CardAction.Use);
        }

        //-------------------------------------------------------------
        private void OnRemoveButtonClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            RemoveCard();
        }

        //-------------------------------------------------------------
        public void RemoveCard()
        {
            // Rechecks the slot count because this method is public and can be called without the
            // Remove button.
            if (CardUtils.GetNumOfOccupiedTeamSlots() > 1)
            {
                _signalOnCardAction.Dispatch(
                    this, CardAction.Remove);
            }
        }

        //-------------------------------------------------------------
        private bool IsInTeam()
        {
            // Checks all eight campaign slots, main and alternate.
            if (CampaignGlobalData.AttackerEnumID == LinkedCardID ||
                CampaignGlobalData.DefenderEnumID == LinkedCardID ||
                CampaignGlobalData.MidfielderEnumID == LinkedCardID ||
                CampaignGlobalData.GoalKeeperEnumID == LinkedCardID ||
                CampaignGlobalData.AltAttackerEnumID == LinkedCardID ||
                CampaignGlobalData.AltDefenderEnumID == LinkedCardID ||
                CampaignGlobalData.AltMidfielderEnumID == LinkedCardID ||
                CampaignGlobalData.AltGoalKeeperEnumID == LinkedCardID)
                return true;
            else
                return false;
        }

        public void OpenUpgradeWindow()
        {
            WindowDetail parentWindowDetail = WindowManager.GetParentWindowDetail(gameObject);
            // The window is parented to the window that contains this card and receives the card
            // ID and this controller; ShowUpgrade is dispatched only after the open call.
            Game.WindowMgr.OpenWindow(WindowID.UpgradeWindow, WindowManager.GetParentWindowDetail(gameObject),new UpgradeCardInfoWrapper(LinkedCardID, false, this));
            SignalOnCardAction.Dispatch(this, CardAction.ShowUpgrade);

        }
    }
}

/*
 * Manages one album team slot bound to a position and a SlotIndex. From the player level it works
 * out whether the slot is locked, mirrors the slot's card into the matching shared campaign field,
 * and drives the lock overlay, shine and quality addition. On each lock pass a locked slot loses
 * its card, and an unlocked empty slot takes the first owned card, lowest rarity first, that no
 * position holds yet. Every write goes to the shared field first, then to the view through
 * SetCard, then to a local save. In swap mode a tap is sent through the parent controller's
 * SignalOnTeamChanged.
 */
using System;
using System.Collections;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Graphic.Team;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 649

namespace Assets.Scripts.Screens.AlbumScreen
{
    public class AlbumTeamSlot : TeamSlot
    {
        /// <summary>
        /// Key passed to CardUpgradeConstants.GetLevelToUnlockSlot, so each slot needs the index
        /// whose unlock level it should use.
        /// </summary>
        [Space(5)] public int SlotIndex;
        public QualityAdditionController QualityAddition;
        public Button SlotButton;
        public Image Selector;
        public GameObject HintText;
        public GameObject ShineObject;
        public GameObject LockedSlot;
        public Text UnlockText;
        public RectMask2D RectMask;
        
        /// <summary>
        /// Found among the parents in Awake; SlotCardChanged dispatches through it, so the slot
        /// must sit under an AlbumTeamController.
        /// </summary>
        private AlbumTeamController _teamController;
        private Animator _shineAnimator;

        /// <summary>
        /// True while the unlock level is above the player level; for example, an unlock level of 5
        /// means locked at level 4 and unlocked at level 5. It is read live, so the manager's
        /// player must exist.
        /// </summary>
        public bool Locked
        {
            get { return CardUpgradeConstants.GetLevelToUnlockSlot(SlotIndex) > Singleton<PlayfabManager>.Instance.Player.Level; }
        }

        private void Awake()
        {
            _teamController = GetComponentInParent<AlbumTeamController>();
            if (_teamController == null)
            {
                Debug.LogError("Album Team Controller cannot be found!");
            }
            
            if (ShineObject != null)
            {
                // The true argument includes inactive children, because the shine object is
                // switched off again after each play.
                _shineAnimator = GetComponentInChildren<Animator>(true);
                if (_shineAnimator == null)
                {
                    Debug.LogError("Card shine animator cannot be found!");
                }
            }
        }

		private void Update() {
        }

        /// <summary>
        /// Takes the value currently stored in the shared field for this position. A locked slot
        /// that holds a card is cleared, an unlocked empty slot is auto-filled, and every other
        /// case leaves the field unchanged.
        /// </summary>
        private void CheckInitValue(CardID gloabalySeted)
        {
            if (Locked && gloabalySeted != CardID.Undefined)
            {
                RemoveCardFromSlot();
            }

            if (!Locked && gloabalySeted == CardID.Undefined)
            {
                AddRandomCardToSlot();
            }
        }

        /// <summary>
        /// Walks the rarities Common, Rare, Epic, Legendary and stops at the first one that has an
        /// owned card not already on the team, taking the first such card in owned order. Example:
        /// if every owned Common is on the team and the owned Rares are R1 (on the team) and R2,
        /// then R2 is set. If no card qualifies, Undefined is written, which still triggers the
        /// local and server saves.
        /// </summary>
        private void AddRandomCardToSlot()
        {
            CardID cardCandidat = CardID.Undefined;

            PlayerRarityTag[] showOrder =
                {PlayerRarityTag.Common, PlayerRarityTag.Rare, PlayerRarityTag.Epic, PlayerRarityTag.Legendary};

            for (int i = 0; showOrder.Length > i; i++)
            {
                CardID[] cardsOwned = CardUtils.GetCardOwnedWithRarity(showOrder[i]);

                // The candidate check in the loop condition ends the inner loop as soon as a card
                // is chosen.
                for (int j = 0; j < cardsOwned.Length && cardCandidat==CardID.Undefined; j++)
                {
                    if (IsInTeam(cardsOwned[j]))
                        continue;
                    
                    cardCandidat = cardsOwned[j];
                }

                if (cardCandidat != CardID.Undefined)
                {
                    SetNewCard(cardCandidat);
                    return;
                }
            }

            SetNewCard(cardCandidat);
        }

        /// <summary>
        /// Checks all eight shared fields, so a card already used at any main or alt position is
        /// never auto-picked again.
        /// </summary>
        private bool IsInTeam(CardID LinkedCardID)
        {
            if (GlobalData.CampaignGlobalData.AttackerEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.DefenderEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.MidfielderEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.GoalKeeperEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.AltAttackerEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.AltDefenderEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.AltMidfielderEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.AltGoalKeeperEnumID == LinkedCardID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// CheckInitValue may change the shared field, and the argument to SetCard is read after it
        /// returns, so the view shows the card that results from the check.
        /// </summary>
        public override void InitializeSlot()
        {
            switch (Position)
            {
                case PlayerClassTag.Attack:
                    CheckInitValue(GlobalData.CampaignGlobalData.AttackerEnumID);
                    SetCard(GlobalData.CampaignGlobalData.AttackerEnumID);
                    break;
                case PlayerClassTag.Tank:
                    CheckInitValue(GlobalData.CampaignGlobalData.DefenderEnumID);
                    SetCard(GlobalData.CampaignGlobalData.DefenderEnumID);
                    break;
                case PlayerClassTag.Assassin:
                    CheckInitValue(GlobalData.CampaignGlobalData.MidfielderEnumID);
                    SetCard(GlobalData.CampaignGlobalData.MidfielderEnumID);
                    break;
                case PlayerClassTag.Support:
                    CheckInitValue(GlobalData.CampaignGlobalData.GoalKeeperEnumID);
                    SetCard(GlobalData.CampaignGlobalData.GoalKeeperEnumID);
                    break;
                case PlayerClassTag.AltAttack:
                    CheckInitValue(GlobalData.CampaignGlobalData.AltAttackerEnumID);
                    SetCard(GlobalData.CampaignGlobalData.AltAttackerEnumID);
                    break;
                case PlayerClassTag.AltTank:
                    CheckInitValue(GlobalData.CampaignGlobalData.AltDefenderEnumID);
                    SetCard(GlobalData.CampaignGlobalData.AltDefenderEnumID);
                    break;
                case PlayerClassTag.AltAssassin:
                    CheckInitValue(GlobalData.CampaignGlobalData.AltMidfielderEnumID);
                    SetCard(GlobalData.CampaignGlobalData.AltMidfielderEnumID);
                    break;
                case PlayerClassTag.AltSupport:
                    CheckInitValue(GlobalData.CampaignGlobalData.AltGoalKeeperEnumID);
                    SetCard(GlobalData.CampaignGlobalData.AltGoalKeeperEnumID);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Refreshes the unlock label and overlay, then re-runs InitializeSlot, so the slot gains
        /// or loses its card as the level crosses the unlock level.
        /// </summary>
        public void UpdateLockedSlot(int level)
        {
            int unlockLevel = CardUpgradeConstants.GetLevelToUnlockSlot(SlotIndex);
        
            if (UnlockText)
                UnlockText.text = unlockLevel.ToString();
            
            if (LockedSlot)
                LockedSlot.SetActive(Locked);

            InitializeSlot();
            
            // For an unlocked slot the mask recomputes its clipping and moves to the last sibling,
            // which Unity UI draws above its other siblings.
            if (!Locked && RectMask != null)
            {
                RectMask.PerformClipping();
                RectMask.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Clears this position's shared field and saves locally, leaving the server save to the
        /// caller. The attached card is reset before SetCard(Undefined) replaces it, so the
        /// deselect and the cleared team and max-level flags apply to the removed card.
        /// </summary>
        public void RemoveCardFromSlot()
        {
            switch (Position)
            {
                case PlayerClassTag.Attack:
                    GlobalData.CampaignGlobalData.AttackerEnumID = CardID.Undefined;
                    break;
                case PlayerClassTag.Tank:
                    GlobalData.CampaignGlobalData.DefenderEnumID = CardID.Undefined;
                    break;

                case PlayerClassTag.Assassin:
                    GlobalData.CampaignGlobalData.MidfielderEnumID = CardID.Undefined;
                    break;
                case PlayerClassTag.Support:
                    GlobalData.CampaignGlobalData.GoalKeeperEnumID = CardID.Undefined;
                    break;
                case PlayerClassTag.AltAttack:
                    GlobalData.CampaignGlobalData.AltAttackerEnumID = CardID.Undefined;
                    break;
                case PlayerClassTag.AltTank:
                    GlobalData.CampaignGlobalData.AltDefenderEnumID = CardID.Undefined;
                    break;
                case PlayerClassTag.AltAssassin:
                    GlobalData.CampaignGlobalData.AltMidfielderEnumID = CardID.Undefined;
                    break;
                case PlayerClassTag.AltSupport:
                    GlobalData.CampaignGlobalData.AltGoalKeeperEnumID = CardID.Undefined;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            GlobalData.CampaignGlobalDS.Save();

            (AttachedCard).DeSelectCard();
            (AttachedCard).InTeam = false;

            if ((AttachedCard).MaxLevel)
            {
                (AttachedCard).MaxLevel = false;
            }

            SetCard(CardID.Undefined);
        }

        /// <summary>
        /// Returns early on a locked slot. An occupied slot subscribes its card view's click to
        /// SlotCardChanged and detaches the card's own click handler, so a tap reports a swap. An
        /// empty slot enables its button for the same handler. The quality addition is then shown
        /// with the given value.
        /// </summary>
        public void EnableForChange(int qualityDifference)
        {
            if (Locked)
                return;

            if (Occupied)
            {
                if ((AttachedCard.View) != null)
                {
                    CardView view = (AttachedCard).View;
                    view.OnClickEvent += SlotCardChanged;
                    (AttachedCard).DeattachClickEvent();
                    (AttachedCard).View.Selector.SetActive(true);
                }
            }
            else
            {
                if (SlotButton != null)
                {
                    SlotButton.interactable = true;
                    ((Button) SlotButton).onClick.AddListener(SlotCardChanged);
                    ((Component) Selector).gameObject.SetActive(true);
                }
            }

            if (QualityAddition != null)
            {
                ((Component) QualityAddition).gameObject.SetActive(true);
                QualityAddition.SetAddition(qualityDifference);
            }
        }

        /// <summary>
        /// Reverses EnableForChange without checking Locked or Occupied; removing a handler that
        /// was never added changes nothing for either the C# event or the Button listener, so this
        /// can be called on every slot.
        /// </summary>
        public void DisableForChange()
        {
            if ((AttachedCard.View) != null)
            {
                CardView view = (AttachedCard).View;
                view.OnClickEvent -= SlotCardChanged;
                (AttachedCard).AttachClickEvent();
                (AttachedCard).View.Selector.SetActive(false);
            }

            if (SlotButton != null)
            {
                SlotButton.interactable = false;
                ((Button) SlotButton).onClick.RemoveListener(SlotCardChanged);
                ((Component) Selector).gameObject.SetActive(false);
            }

            if (QualityAddition != null)
            {
                ((Component) QualityAddition).gameObject.SetActive(false);
            }

            if (HintText != null && HintText.activeSelf)
            {
                HintText.SetActive(false);
            }
        }
        
        /// <summary>
        /// The order is shared field, then view, then shine, then the local save and finally the
        /// server positions save. The shine is hidden again after the length of the animator's
        /// current state on layer 0.
        /// </summary>
        public void SetNewCard(CardID newID)
        {
            switch (Position)
            {
                case PlayerClassTag.Attack:
                    GlobalData.CampaignGlobalData.AttackerEnumID = newID;
                    break;
                case PlayerClassTag.Tank:
                    GlobalData.CampaignGlobalData.DefenderEnumID = newID;
                    break;
                case PlayerClassTag.Assassin:
                    GlobalData.CampaignGlobalData.MidfielderEnumID = newID;
                    break;
                case PlayerClassTag.Support:
                    GlobalData.CampaignGlobalData.GoalKeeperEnumID = newID;
                    break;
                case PlayerClassTag.AltAttack:
                    GlobalData.CampaignGlobalData.AltAttackerEnumID = newID;
                    break;
                case PlayerClassTag.AltTank:
                    GlobalData.CampaignGlobalData.AltDefenderEnumID = newID;
                    break;
                case PlayerClassTag.AltAssassin:
                    GlobalData.CampaignGlobalData.AltMidfielderEnumID = newID;
                    break;
                case PlayerClassTag.AltSupport:
                    GlobalData.CampaignGlobalData.AltGoalKeeperEnumID = newID;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            SetCard(newID);

            if (ShineObject != null)
            {
                ShineObject.SetActive(true);
                StartCoroutine(DeactivateAfterTime(_shineAnimator.GetCurrentAnimatorStateInfo(0).length));
            }
            
            GlobalData.CampaignGlobalDS.Save();
            InventoryServer.Instance.SavePositions();
        }

        public void ShowHintText()
        {
            if (HintText)
            {
                HintText.SetActive(true);
            }
        }

        /// <summary>
        /// Sends this slot's position and its current card ID through the parent controller's
        /// signal.
        /// </summary>
        private void SlotCardChanged()
        {
            _teamController.SignalOnTeamChanged.Dispatch(Position, AttachedCard.LinkedCardID);
        }

        /// <summary>
        /// WaitForSeconds uses scaled time, so the shine stays visible longer when Time.timeScale
        /// is below 1.
        /// </summary>
        private IEnumerator DeactivateAfterTime(float time)
        {
            yield return new WaitForSeconds(time);
            ShineObject.SetActive(false);
        }
    }
}

/*
 * Coordinates the eight album team slots as one team. On enable it subscribes to the player's
 * level signal and runs a lock pass over every slot, which also fills or clears slots. Removing or
 * replacing a card goes through the slot for that position. The slot writes the shared campaign
 * team fields, and the controller keeps the selected card on a team member, saves to the server
 * and refreshes the team stats. EnableForChange and DisableForChange switch all slots in and out
 * of swap mode, in which a tap on a slot is reported through SignalOnTeamChanged instead of
 * through the card's normal click.
 */
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.Team;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Screens.AlbumScreen
{
    public class AlbumTeamController : TeamController
    {
        /// <summary>
        /// Dispatched by a slot in swap mode, carrying that slot's position and the ID of the card
        /// it holds.
        /// </summary>
        private readonly Signal<PlayerClassTag, CardID> _signalOnTeamChanged = new Signal<PlayerClassTag, CardID>();
        /// <summary>
        /// Passed unchanged to every slot's EnableForChange, which forwards it to that slot's
        /// QualityAddition.
        /// </summary>
        private const int AdditionInitialValue = -123456789;

        public Signal<PlayerClassTag, CardID> SignalOnTeamChanged => _signalOnTeamChanged;

        /// <summary>
        /// Recomputed from the slots' Locked flags on every read, so it follows the current player
        /// level without a refresh call.
        /// </summary>
        public int NumOfUnlockedSlots => GetNumOfUnlockedSlots();

        /// <summary>
        /// The level subscription and the first lock pass run only when the manager and its player
        /// exist; otherwise no lock pass happens here.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            if (Singleton<PlayfabManager>.Instance && Singleton<PlayfabManager>.Instance.Player != null)
            {
                Singleton<PlayfabManager>.Instance.Player.SignalOnLevelChanged.AddListener(OnPlayerLevelChange);

                UpdateLockedSlots();
            }
        }

        /// <summary>
        /// Removes the listener that OnEnable added, so a disabled screen stops reacting to level
        /// changes and the subscription stays paired with OnEnable.
        /// </summary>
        private void OnDisable()
        {
            if (Singleton<PlayfabManager>.Instance && Singleton<PlayfabManager>.Instance.Player != null)
            {
                Singleton<PlayfabManager>.Instance.Player.SignalOnLevelChanged.RemoveListener(OnPlayerLevelChange);
            }
        }

        /// <summary>
        /// Checks positions in a fixed order and clears the first slot whose card matches; an ID
        /// not matched by the first seven checks reaches the last branch, which clears the alt
        /// goalkeeper slot. The slot saves locally, and this method then saves positions to the
        /// server.
        /// </summary>
        public void RemoveCard(CardID cardToRemove)
        {
            // An Undefined ID names no card, so nothing is cleared, reselected or saved.
            if (cardToRemove == CardID.Undefined)
                return;
            
            if (cardToRemove == (AttackerSlot.AttachedCard).LinkedCardID)
            {
                ((AlbumTeamSlot) AttackerSlot).RemoveCardFromSlot();
            }
            else if (cardToRemove == ((MidfielderSlot).AttachedCard).LinkedCardID)
            {
                ((AlbumTeamSlot) MidfielderSlot).RemoveCardFromSlot();
            }
            else if (cardToRemove == ((DefenderSlot).AttachedCard).LinkedCardID)
            {
                ((AlbumTeamSlot) DefenderSlot).RemoveCardFromSlot();
            }
            else if (cardToRemove == ((GoalKeeperSlot).AttachedCard).LinkedCardID)
            {
                ((AlbumTeamSlot) GoalKeeperSlot).RemoveCardFromSlot();
            }
            else if (cardToRemove == ((AltAttackerSlot).AttachedCard).LinkedCardID)
            {
                ((AlbumTeamSlot) AltAttackerSlot).RemoveCardFromSlot();
            }
            else if (cardToRemove == ((AltMidfielderSlot).AttachedCard).LinkedCardID)
            {
                ((AlbumTeamSlot) AltMidfielderSlot).RemoveCardFromSlot();
            }
            else if (cardToRemove == ((AltDefenderSlot).AttachedCard).LinkedCardID)
            {
                ((AlbumTeamSlot) AltDefenderSlot).RemoveCardFromSlot();
            }
            else
            {
                ((AlbumTeamSlot) AltGoalKeeperSlot).RemoveCardFromSlot();
            }

            //если карта выбрана - будем менять позицию
            if (cardToRemove == GlobalData.CampaignGlobalData.CurrentLeveledCardID)
            {
                // Runs after the slot is cleared, so the removed card can no longer be picked as
                // its own replacement.
                ChangeSelectedCard();
            }

            // Only positions go to the server here, because the local save already happened inside
            // RemoveCardFromSlot.
            InventoryServer.Instance.SavePositions();

            if (TeamStats != null)
            {
                // The values are read after the removal, so the stats describe the team without
                // the card; any shown additions are cleared as well.
                TeamStats.UpdateValues(GetAttackValue(), GetMidfieldValue(), GetDefendValue(), GetGoalKeepValue());
                TeamStats.HideAllAdditions();
            }
        }

        /// <summary>
        /// Reads the current player level, so the manager and its player must exist.
        /// </summary>
        public void UpdateLockedSlots()
        {
            int level = Singleton<PlayfabManager>.Instance.Player.Level;
            OnPlayerLevelChange(level);
        }

        /// <summary>
        /// Skipped while the manager is loading. Each slot's UpdateLockedSlot re-initializes that
        /// slot, clearing it if locked and filling it if unlocked and empty. Each fill writes the
        /// shared team fields before the next slot checks them, so slots earlier in this order get
        /// the lower-rarity cards and no card is placed twice.
        /// </summary>
        public void OnPlayerLevelChange(int level)
        {
            if (Singleton<PlayfabManager>.Instance.IsLoading)
                return;

            ((AlbumTeamSlot) AttackerSlot).UpdateLockedSlot(level);
            ((AlbumTeamSlot) MidfielderSlot).UpdateLockedSlot(level);
            ((AlbumTeamSlot) DefenderSlot).UpdateLockedSlot(level);
            ((AlbumTeamSlot) GoalKeeperSlot).UpdateLockedSlot(level);

            ((AlbumTeamSlot) AltAttackerSlot).UpdateLockedSlot(level);
            ((AlbumTeamSlot) AltMidfielderSlot).UpdateLockedSlot(level);
            ((AlbumTeamSlot) AltDefenderSlot).UpdateLockedSlot(level);
            ((AlbumTeamSlot) AltGoalKeeperSlot).UpdateLockedSlot(level);
        }

        /// <summary>
        /// Counts slots whose unlock level is at or below the player level; for example, with
        /// unlock levels 1,1,1,1,5,10,15,20 and player level 7 it returns 5.
        /// </summary>
        private int GetNumOfUnlockedSlots()
        {
            int value = 0;
            if (!((AlbumTeamSlot) AttackerSlot).Locked) value++;
            if (!((AlbumTeamSlot) MidfielderSlot).Locked) value++;
            if (!((AlbumTeamSlot) DefenderSlot).Locked) value++;
            if (!((AlbumTeamSlot) GoalKeeperSlot).Locked) value++;

            if (!((AlbumTeamSlot) AltAttackerSlot).Locked) value++;
            if (!((AlbumTeamSlot) AltMidfielderSlot).Locked) value++;
            if (!((AlbumTeamSlot) AltDefenderSlot).Locked) value++;
            if (!((AlbumTeamSlot) AltGoalKeeperSlot).Locked) value++;

            return value;
        }

		/// <summary>
		/// Puts every unlocked slot into swap mode: occupied slots route their card's click to
		/// SignalOnTeamChanged, and empty slots enable their button. Locked slots return early
		/// inside the slot.
		/// </summary>
		public void EnableForChange(CardUpgradeConstants.LevelStats playerLevelStats, PlayerClassTag playerClass)
        {
            int difference = AdditionInitialValue;
            ((AlbumTeamSlot) AttackerSlot).EnableForChange(difference);
            ((AlbumTeamSlot) DefenderSlot).EnableForChange(difference);
            ((AlbumTeamSlot) MidfielderSlot).EnableForChange(difference);
            ((AlbumTeamSlot) GoalKeeperSlot).EnableForChange(difference);

            ((AlbumTeamSlot) AltAttackerSlot).EnableForChange(difference);
            ((AlbumTeamSlot) AltDefenderSlot).EnableForChange(difference);
            ((AlbumTeamSlot) AltMidfielderSlot).EnableForChange(difference);
            ((AlbumTeamSlot) AltGoalKeeperSlot).EnableForChange(difference);
            // Hides the team-level additions in TeamStats, which are separate from the per-slot
            // QualityAddition shown above.
            HideAdditions();
        }
        
        /// <summary>
        /// Undoes EnableForChange on all eight slots, locked ones included, removing the swap click
        /// handlers and hiding selectors and hints.
        /// </summary>
        public void DisableForChange()
        {
            ((AlbumTeamSlot) AttackerSlot).DisableForChange();
            ((AlbumTeamSlot) MidfielderSlot).DisableForChange();
            ((AlbumTeamSlot) DefenderSlot).DisableForChange();
            ((AlbumTeamSlot) GoalKeeperSlot).DisableForChange();

            ((AlbumTeamSlot) AltAttackerSlot).DisableForChange();
            ((AlbumTeamSlot) AltMidfielderSlot).DisableForChange();
            ((AlbumTeamSlot) AltDefenderSlot).DisableForChange();
            ((AlbumTeamSlot) AltGoalKeeperSlot).DisableForChange();
        }
        
        public void HideAdditions()
        {
            if (TeamStats != null)
            {
                TeamStats.HideAllAdditions();
            }
        }

        /// <summary>
        /// DisableForChange runs first, so the outgoing card's view loses the swap handler and gets
        /// its normal click back before the slot shows another card. Tank maps to the defender
        /// slot, Assassin to the midfielder slot and Support to the goalkeeper slot, and the Alt
        /// tags map the same way to the alt slots. SetNewCard saves both locally and to the server.
        /// </summary>
        public void ChangeTeamCard(PlayerClassTag position, CardID newID)
        {
            DisableForChange();
            CardID previousCardID;
            switch (position)
            {
                case PlayerClassTag.Attack:
                    // The previous ID must be read before SetNewCard overwrites the shared field
                    // and the view.
                    previousCardID = ((AttackerSlot.AttachedCard).LinkedCardID);
                    ((AlbumTeamSlot) AttackerSlot).SetNewCard(newID);
                    break;
                case PlayerClassTag.Tank:
                    previousCardID = (((DefenderSlot).AttachedCard).LinkedCardID);
                    ((AlbumTeamSlot) DefenderSlot).SetNewCard(newID);
                    break;
                case PlayerClassTag.Assassin:
                    previousCardID = (((MidfielderSlot).AttachedCard).LinkedCardID);
                    ((AlbumTeamSlot) MidfielderSlot).SetNewCard(newID);
                    break;
                case PlayerClassTag.Support:
                    previousCardID = (((GoalKeeperSlot).AttachedCard).LinkedCardID);
                    ((AlbumTeamSlot) GoalKeeperSlot).SetNewCard(newID);
                    break;
                case PlayerClassTag.AltAttack:
                    previousCardID = ((AltAttackerSlot.AttachedCard).LinkedCardID);
                    ((AlbumTeamSlot) AltAttackerSlot).SetNewCard(newID);
                    break;
                case PlayerClassTag.AltTank:
                    previousCardID = (((AltDefenderSlot).AttachedCard).LinkedCardID);
                    ((AlbumTeamSlot) AltDefenderSlot).SetNewCard(newID);
                    break;
                case PlayerClassTag.AltAssassin:
                    previousCardID = (((AltMidfielderSlot).AttachedCard).LinkedCardID);
                    ((AlbumTeamSlot) AltMidfielderSlot).SetNewCard(newID);
                    break;
                case PlayerClassTag.AltSupport:
                    previousCardID = (((AltGoalKeeperSlot).AttachedCard).LinkedCardID);
                    ((AlbumTeamSlot) AltGoalKeeperSlot).SetNewCard(newID);
                    break;
                default:
                    // An unmapped position throws before anything is written, but swap mode is
                    // already off by then.
                    throw new ArgumentOutOfRangeException(nameof(position));
            }

            // Keeps the selection on the team: if the replaced card was the selected one, the new
            // card becomes selected.
            if (previousCardID == GlobalData.CampaignGlobalData.CurrentLeveledCardID)
            {
                CardUtils.SelectCard(newID);
            }


            if (TeamStats != null)
            {
                TeamStats.UpdateValues(GetAttackValue(), GetMidfieldValue(), GetDefendValue(), GetGoalKeepValue());
                TeamStats.HideAllAdditions();
            }
            SoundManager.PlaySFX(SoundModel.Instance.UpgradeBought, false);
        }

        /// <summary>
        /// Picks the first occupied slot with a defined card among the main positions, in the order
        /// attacker, midfielder, defender, goalkeeper. Alt slots are never considered, so when only
        /// alt slots hold cards it logs an error and leaves the selection unchanged.
        /// </summary>
        private void ChangeSelectedCard()
        {
            if (AttackerSlot.Occupied && AttackerSlot.AttachedCard.LinkedCardID != CardID.Undefined)
            {
                CardUtils.SelectCard(AttackerSlot.AttachedCard.LinkedCardID);
            }
            else if (MidfielderSlot.Occupied && MidfielderSlot.AttachedCard.LinkedCardID != CardID.Undefined)
            {
                CardUtils.SelectCard(MidfielderSlot.AttachedCard.LinkedCardID);
            }
            else if (DefenderSlot.Occupied && DefenderSlot.AttachedCard.LinkedCardID != CardID.Undefined)
            {
                CardUtils.SelectCard(DefenderSlot.AttachedCard.LinkedCardID);
            }
            else if (GoalKeeperSlot.Occupied && GoalKeeperSlot.AttachedCard.LinkedCardID != CardID.Undefined)
            {
                CardUtils.SelectCard(GoalKeeperSlot.AttachedCard.LinkedCardID);
            }
            else
            {
                UnityEngine.Debug.LogError("CANNOT FIND REPLACEMENT FOR SELECTED CARD!");
            }
        }
    }
}

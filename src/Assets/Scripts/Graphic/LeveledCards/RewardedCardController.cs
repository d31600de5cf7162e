/*
 * Shows a card granted as a reward. LinkCard stores the id, looks up the cached Card and fills in
 * the view: avatar, rarity background and ribbon colour, class icon, class stat, level and a
 * new-card ribbon. SetNumOfRewardedCards stores and prints the reward count. SetProgressBar then
 * adds that count to the cards already owned, so the count should be set before the bar.
 */
using System;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine;


namespace Assets.Scripts.Graphic.LeveledCards
{
    public class RewardedCardController : MonoBehaviour
    {
        public RewardedCardView View;

        public CardID LinkedCardID;

        /// <summary>
        /// Starts at 0, so calling SetProgressBar before SetNumOfRewardedCards shows no gain.
        /// </summary>
        private int _numOfRewardedCards = 0;

        /// <summary>
        /// Reads false when the view or button is missing, and setting it then does nothing. It
        /// toggles the Button component's enabled flag, not its interactable flag.
        /// </summary>
        public bool Interactable
        {
            get { return (View != null && View.InfoButton != null && View.InfoButton.enabled); }
            set
            {
                if (View != null && View.InfoButton != null)
                {
                    View.InfoButton.enabled = value;    
                }
            }
        }

        private void OnEnable()
        {

        }

        private void OnDisable()
        {

        }

        /// <summary>
        /// Undefined is ignored and the current link is kept. Otherwise the id is replaced, and if
        /// no cached card is found, UpdateView leaves the view as it was.
        /// </summary>
        public void LinkCard(CardID cardID)
        {
            if (cardID != CardID.Undefined)
            {
                UnlinkPlayer();

                LinkedCardID = cardID;

                Card card = Card.GetCachedCard(cardID);

                UpdateView(card);
            }
        }

        /// <summary>
        /// Rebuilds the view from the id already stored, such as one set in the Inspector.
        /// </summary>
        public void LinkSelf()
        {
            LinkCard(LinkedCardID);
        }

        /// <summary>
        /// Only clears the id; the view keeps showing the last card.
        /// </summary>
        public void UnlinkPlayer()
        {
            if (LinkedCardID != CardID.Undefined)
            {
                LinkedCardID = CardID.Undefined;
            }
        }

        public void SetNumOfRewardedCards(int numOfRewradedCards)
        {
            _numOfRewardedCards = numOfRewradedCards;

            if (View.RewardedCardCount != null)
            {
                // For example, 3 gives "+3x".
                View.RewardedCardCount.text = "+" + _numOfRewardedCards + "x";
            }
        }

        public void SetProgressBar()
        {
            if (View.ProgressBar != null)
            {
                var card = Card.GetCachedCard(LinkedCardID);

                if (card != null)
                {
                    if (card.Data.Owned)
                    {
                        // For an owned card, the owned and rewarded counts are summed against the
                        // requirement for the next level. For example, 4 owned and 3 rewarded at
                        // level 2 gives 7 against the value for level 3.
                        View.ProgressBar.SetupProgressBar(card.Data.NumOfCardsOwned + _numOfRewardedCards , CardUpgradeConstants.GetNeededCardsForLevelUpgrade(card.Data.Level+1));
                    }
                    else
                    {
                        // For a card not yet owned, only the rewarded cards count, measured
                        // against the level 2 requirement.
                        View.ProgressBar.SetupProgressBar(_numOfRewardedCards, CardUpgradeConstants.GetNeededCardsForLevelUpgrade(2));
                    }
                }
                
            }
        }

        public void UpdateView(Card player)
        {
            // If any of the three checks fails, the view is left untouched.
            if (LinkedCardID != CardID.Undefined && player != null && View != null)
            {
                CardDefinition cardDefinition = player.Definition;

                View.AvatarController.SetPlayer(cardDefinition.AvatarDefinition);

                if (View.CardBackground != null)
                {
                    // The background sprite and the ribbon colour both come from the card's
                    // rarity, via the shared presets singleton.
                    View.CardBackground.sprite = Singleton<LeveledCardPresets>.Instance.GetBackgroundSprite(cardDefinition.RarityTag);
                }

                if (View.CardCountRibbonImage != null)
                {
                    View.CardCountRibbonImage.color = Singleton<LeveledCardPresets>.Instance.GetBackgroundColor(cardDefinition.RarityTag);
                }

                if (View.ClassImage != null)
                {
                    View.ClassImage.sprite = Singleton<LeveledCardPresets>.Instance.GetPlayerClassSprite(player.Definition.ClassTag);
                }

                if (View.QualityText != null)
                {

                    // Shows one stat from the card's current-level stats, picked by the card's
                    // class.
                    View.QualityText.text = SetQualityText(CardUpgradeConstants.GetLevelStats(player, player.Data.Level),player.Definition.ClassTag).ToString();
                }


                if (View.LevelNumText != null)
                {                    
                    View.LevelNumText.text = player.Data.Level.ToString();
                }

                // The new-card ribbon is visible only when the player does not yet own the card.
                if (View.RibbonNew != null)
                {
                    if (player.Data.Owned)
                    {
                        View.RibbonNew.SetActive(false);
                    }
                    else
                    {
                        View.RibbonNew.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the class icon and stat for the given class instead of the card's own, still at
        /// the card's current level; the level and other view parts stay as they are.
        /// </summary>
        public void OverrideQualityInfo(PlayerClassTag position, Card card)
        {
            if (View.ClassImage != null)
            {
                View.ClassImage.sprite = Singleton<LeveledCardPresets>.Instance.GetPlayerClassSprite(position);
            }


            if (View.QualityText != null)
            {
                View.QualityText.text = SetQualityText(CardUpgradeConstants.GetLevelStats(card, card.Data.Level),position).ToString();
            }
        }


        /// <summary>
        /// Maps each class to one stat: Attack to attack, Tank to defense, Assassin to speed,
        /// Support to goal. Any other tag throws ArgumentOutOfRangeException.
        /// </summary>
        private int SetQualityText(CardUpgradeConstants.LevelStats stats, PlayerClassTag position)
        {
            switch (position)
            {
                case PlayerClassTag.Attack:
                    {
                        return stats.Attack;
                    }
                case PlayerClassTag.Tank:
                    {
                        return stats.Defense;
                    }

                case PlayerClassTag.Assassin:
                    {
                        return stats.Speed;
                    }
                case PlayerClassTag.Support:
                    {
                        return stats.Goal;
                    }
                default:
                    throw new ArgumentOutOfRangeException("position");
            }
        }

        /// <summary>
        /// Redraws the view for the changed card, whatever the change type.
        /// </summary>
        void OnPlayerChanged(Card player, CardChangeType changeType)
        {
            UpdateView(player);
        }

        /// <summary>
        /// Shows CardQualityUtils' overall quality rather than a single class stat.
        /// </summary>
        void UpdatQualityValue()
        {
            if (LinkedCardID != CardID.Undefined)
            {
                View.QualityText.text = CardQualityUtils.GetPlayerQuality(LinkedCardID).ToString();
            }
        }

        /// <summary>
        /// Opens the upgrade window, passing the linked id as its argument.
        /// </summary>
        void OnInfoUpgradeButtonClicked()
        {
            Game.WindowMgr.OpenWindow(WindowID.UpgradeWindow, null, LinkedCardID);
        }

        /// <summary>
        /// True when the linked card fills any of the four campaign team slots: attacker, defender,
        /// midfielder or goalkeeper.
        /// </summary>
        bool IsInTeam()
        {
            if (GlobalData.CampaignGlobalData.AttackerEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.DefenderEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.MidfielderEnumID == LinkedCardID ||
                GlobalData.CampaignGlobalData.GoalKeeperEnumID == LinkedCardID)
                return true;

            return false;
        }
    }
}

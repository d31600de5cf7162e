/*
 * Keeps a badge showing how many collection cards are new or ready to upgrade. CheckNumsOfPlayers
 * scans every card definition and counts both kinds, then UpdateUpgrade shows one number, with new
 * cards taking priority over upgrades. A recount happens when a window closes, when any card
 * leaves its new state, and on the first screen change after the level screen. Screen and window
 * listeners live from Start to OnDestroy; the static CardData event is subscribed only while
 * enabled.
 */
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine;
using UnityEngine.UI;
using Assets.ExternalAssets.DorlaVia.View.Window;
using static Assets.Scripts.Core.Game;

namespace Assets.Scripts.Graphic.Navigation
{
    public class PlayerUpgradeHint : MonoBehaviour
    {
        public GameObject upgrade;
        public Text number;

        public GameObject NewPlayerBG;
        public GameObject NormalBG;

        /// <summary>
        /// Cards flagged new among those counted by CheckNumsOfPlayers.
        /// </summary>
        private int _numNewCards;
        /// <summary>
        /// Cards whose owned copies reach the requirement for the next level.
        /// </summary>
        private int _numUpgradeCards;

        /// <summary>
        /// Limits recounting on screen changes to once per return from the level screen. Example:
        /// LEVEL sets false, ALBUM then recounts and sets true, SHOP afterwards does not recount.
        /// </summary>
        private bool _checked;

        void Start()
        {
            ScreenMgr.OnScreenChangedSignal.AddListener(OnScreenChanged);

            WindowMgr.OnWindowEventSignal.AddListener(OnWindowChanged);
        }

        private void OnDestroy()
        {
            if (ScreenMgr != null)
            {
                ScreenMgr.OnScreenChangedSignal.RemoveListener(OnScreenChanged);
            }

            // Unity's bool conversion also catches a destroyed WindowMgr.
            if (WindowMgr)
            {
                WindowMgr.OnWindowEventSignal.RemoveListener(OnWindowChanged);
            }
        }

        private void OnWindowChanged(WindowEventType type, WindowDetail detail)
        {
            // Only closing windows trigger a recount, since a closed window may have changed card
            // data.
            if (type == WindowEventType.Closing)
            {
                CheckNumsOfPlayers();

                UpdateUpgrade();
            }
        }

        private void OnEnable()
        {
            // CardData.OnNewStateCancle is static, so it must be removed on disable or a disabled
            // or destroyed hint would still be called.
            CardData.OnNewStateCancle += OnNewStateCancle;
        }

        private void OnDisable()
        {
            CardData.OnNewStateCancle -= OnNewStateCancle;
        }

        private void OnNewStateCancle(CardData data)
        {
            CheckNumsOfPlayers();

            UpdateUpgrade();
        }

        private void OnScreenChanged(string screenID)
        {
            if (screenID == ScreenIDs.LEVEL_SCREEN)
            {
                _checked = false;
            }
            else if (!_checked)
            {
                CheckNumsOfPlayers();

                UpdateUpgrade();

                _checked = true;
            }
        }

        /// <summary>
        /// Example: 2 new and 5 upgradable shows "2" on NewPlayerBG; 0 new and 5 upgradable shows
        /// "5" on NormalBG; both 0 clears the text and hides the badge. If either background is
        /// unassigned, show stays false and the badge is hidden without touching the text.
        /// </summary>
        private void UpdateUpgrade()
        {
            bool show = false;



            if (NormalBG != null && NewPlayerBG != null)
            {
                if (_numNewCards > 0)
                {
                    show = true;

                    number.text = _numNewCards.ToString();

                    if (NormalBG != null && NewPlayerBG != null)
                    {
                        NewPlayerBG.SetActive(true);
                        NormalBG.SetActive(false);
                    }
                    else
                    {
                        Debug.LogError("Not set visual for upgrade");
                    }
                }
                else
                {
                    if (_numUpgradeCards > 0)
                    {
                        show = true;

                        number.text = _numUpgradeCards.ToString();
                    }
                    else
                    {
                        number.text = string.Empty;
                    }

                    if (NormalBG != null && NewPlayerBG != null)
                    {
                        NewPlayerBG.SetActive(false);
                        NormalBG.SetActive(true);
                    }
                    else
                    {
                        Debug.LogError("Not set visual for upgrade");
                    }
                }
            }

            if (upgrade != null)
            {
                upgrade.SetActive(show);
            }
            else
            {
                Debug.LogError("Not set visual for upgrade");
            }
        }

        private int GetCountNewCards()
        {
            int newCounter = 0;

            foreach (CardDefinition definition in LeveledCardPresets.Instance.CardDefinitions)
            {
                CardID cardID = definition.CardID;
                CardData data = CardData.GetCachedCardData(cardID);

                if (data.NewCard)
                {
                    newCounter++;
                }
            }

            return newCounter;
        }

        /// <summary>
        /// Resets both counters, then counts across all definitions. Cards missing from the cache,
        /// without data, or not upgradable are skipped entirely, so they aren't counted as new
        /// either. One card can add to both counters.
        /// </summary>
        private void CheckNumsOfPlayers()
        {
            _numNewCards = 0;
            _numUpgradeCards = 0;

            foreach (CardDefinition definition in LeveledCardPresets.Instance.CardDefinitions)
            {
                CardID cardID = definition.CardID;
                Card card = Card.GetCachedCard(cardID);

                if (card == null)
                {
                    continue;
                }

                CardData data = card.Data;

                if (data == null || !CardUpgradeConstants.IsUpgradable(card))
                {
                    continue;
                }

                // Example: a level 2 card counts once NumOfCardsOwned reaches the amount
                // GetNeededCardsForLevelUpgrade returns for level 3.
                bool upgradable = data.NumOfCardsOwned >= CardUpgradeConstants.GetNeededCardsForLevelUpgrade(data.Level + 1);

                if (upgradable)
                {
                    _numUpgradeCards++;
                }

                if (data.NewCard)
                {
                    _numNewCards++;
                }
            }
        }
    }
}

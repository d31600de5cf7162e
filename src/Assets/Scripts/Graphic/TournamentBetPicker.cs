/*
 * Lets the player step through a list of tournament token/price pairs with plus and minus buttons
 * and remembers the chosen index. OnEnable reads the pair list from PlayfabManager, restores the
 * stored index through SelectBet and hooks up the three buttons. OnDisable unhooks them, so
 * enabling the object again does not add duplicate listeners. SelectBet is the one path that
 * clamps the index and refreshes the button states, CurrentBet and both displays. The stored index
 * is written back only when the start-match button is pressed.
 */
using System.Collections.Generic;
using Assets.Scripts.Playfab;
using Assets.Scripts.UI;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic
{
    public class TournamentBetPicker : MonoBehaviour
    {
        public Button PlusButton;
        public Button MinusButton;

        public Image PlusIcon;
        public Image MinusIcon;

        public ValueDisplay TokensDisplay;
        public CurrencyDisplay PriceDisplay;

        /// <summary>
        /// Last valid index into TokensPrices, recomputed in OnEnable and used as the upper clamp
        /// bound.
        /// </summary>
        private int _maxIndex;
        private int _currentIndex;

        public int CurrentIndex
        {
            get { return _currentIndex; }
        }

        public Button StartMatchButton;

        /// <summary>
        /// Each pair holds the token amount as Key and the price as Value; SelectBet sends Key to
        /// TokensDisplay and Value to PriceDisplay.
        /// </summary>
        public KeyValuePair<int, int>[] TokensPrices
        {
            get { return PlayfabManager.Instance.TournamentTokensPrices; }
        }

        /// <summary>
        /// Copy of the TokensPrices entry at the current index, refreshed by every SelectBet call.
        /// </summary>
        public KeyValuePair<int, int> CurrentBet;

        private void OnEnable()
        {
            // Recomputed on each enable so the saved index is clamped against the current price
            // list, not an older one.
            _maxIndex = TokensPrices.Length - 1;
            SelectBet(GlobalData.ApplicationData.TournamentBetIndex);

            if (PlusButton != null)
            {
                PlusButton.onClick.AddListener(OnPlusClicked);
            }

            if (MinusButton != null)
            {
                MinusButton.onClick.AddListener(OnMinusClicked);
            }

            if (StartMatchButton != null)
            {
                StartMatchButton.onClick.AddListener(OnStartMatchClicked);
            }
        }



        private void OnDisable()
        {
            if (PlusButton != null)
            {
                PlusButton.onClick.RemoveListener(OnPlusClicked);
            }

            if (MinusButton != null)
            {
                MinusButton.onClick.RemoveListener(OnMinusClicked);
            }

            if (StartMatchButton != null)
            {
                StartMatchButton.onClick.RemoveListener(OnStartMatchClicked);
            }
        }

        private void OnPlusClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            SelectBet(CurrentIndex + 1);
        }

        private void OnMinusClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            SelectBet(CurrentIndex - 1);
        }

        private void SelectBet(int index)
        {
            // Clamping makes a stale saved index or a press past either end land on a valid entry.
            // For example, with four pairs _maxIndex is 3, so index 5 becomes 3 and index -1
            // becomes 0.
            index = Mathf.Clamp(index, 0, _maxIndex);
            _currentIndex = index;
            // Plus stays enabled only below the last entry and minus only above the first, so each
            // button greys out at its end of the list.
            SetButtonEnabled(PlusButton, PlusIcon, index < _maxIndex);
            SetButtonEnabled(MinusButton, MinusIcon, index > 0);

            CurrentBet = TokensPrices[index];
            if (TokensDisplay)
            {
                TokensDisplay.UpdateValue(CurrentBet.Key);
            }

            if (PriceDisplay)
            {
                PriceDisplay.SetCurrency(CurrentBet.Value);
            }
        }

        private void OnStartMatchClicked()
        {
            // Saves only when the choice differs from the stored index, so starting a match with
            // the same bet does not write again. This handler only persists the index and does not
            // start the match itself.
            if (GlobalData.ApplicationData.TournamentBetIndex != _currentIndex)
            {
                GlobalData.ApplicationData.TournamentBetIndex = _currentIndex;
                GlobalData.ApplicationData.Save();
            }
        }

        private static void SetButtonEnabled(Button button, Image icon, bool isEnabled)
        {
            if (button != null)
            {
                button.interactable = isEnabled;
            }

            if (icon != null)
            {
                // A disabled icon keeps its colour but drops to half opacity.
                icon.color = isEnabled ? Color.white : new Color(1f, 1f, 1f, 0.5f);
            }
        }
    }
}

/*
 * Tracks how many shields a player can still use, in one of two modes. In Currency mode the count
 * comes from the Shields currency balance, capped by MaxShields and reduced by the shields used so
 * far; the balance itself is charged only when PayForUsed runs. In PresetValue mode the count is a
 * plain counter that UseShield decrements and RefillShield resets to 5. Every change calls
 * UpdateValue, which pushes the current Shields figure to the attached CurrencyController. SetType
 * turns off that controller's AutoUpdate so it shows only the pushed value.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using DorlaVia.Utils;
using UnityEngine;

namespace Assets.Scripts.Objects.PowerUp
{
    [System.Serializable]
    public class ShieldDataProvider
    {
        [SerializeField]
        private ProviderType _type;

        /// <summary>
        /// Currency reads the live balance; PresetValue uses the local _presetValue counter.
        /// </summary>
        public enum ProviderType
        {
            Currency,
            PresetValue
        }

        public CurrencyController CurrencyController;

        /// <summary>
        /// This is the cap used in Currency mode. It is zero until MaxShields is assigned, and
        /// while zero, Shields is zero or negative.
        /// </summary>
        [Header("Currency Settings")]
        private int _maxShields;

        /// <summary>
        /// Counts shields used in both modes. In Currency mode it is subtracted from the balance
        /// until PayForUsed charges it; only RefillShield sets it back to zero.
        /// </summary>
        private int _usedShields;
        private long _presetValue;
        public CurrencyID CurrencyID = CurrencyID.Shields;

        /// <summary>
        /// The setter goes through SetType so that the controller is reconfigured as well.
        /// </summary>
        public ProviderType Type
        {
            get { return _type; }
            set
            {
                SetType(value);
            }
        }

        public int MaxShields
        {
            set
            {
                _maxShields = value;
                UpdateValue();
            }

            get
            {
                return _maxShields;
            }
        }

        public int UsedShields
        {
            get
            {
                return _usedShields;
            }

            set
            {
                _usedShields = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// In Currency mode the result is the smaller of remaining cap and balance minus used. For
        /// example, with max 3, used 1 and balance 2: residue is 2, clamp is 1, and the result is
        /// 1. The balance is cast to int, and the result goes negative if used exceeds the balance.
        /// </summary>
        public long Shields
        {
            get
            {
                if (Type == ProviderType.Currency)
                {
                    int residue = _maxShields - _usedShields;
                    int clamp = (int)Currency.Instance.GetCurrency(CurrencyID) - _usedShields;
                    residue = Mathf.Min(clamp, residue);
                    return MathHelper.Min(_maxShields, residue);
                }
                else
                {
                    return _presetValue;
                }
            }
        }

        /// <summary>
        /// This setter is write-only and takes effect only in PresetValue mode. It still refreshes
        /// the controller.
        /// </summary>
        public long PresetValue
        {
            set
            {
                _presetValue = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// In Currency mode the check uses the derived Shields count and only raises _usedShields;
        /// the balance changes later in PayForUsed. In PresetValue mode it decrements the counter
        /// and also counts the use. It returns false, with no change, when nothing is left.
        /// </summary>
        public bool UseShield()
        {
            if (Type == ProviderType.Currency)
            {
                if (Shields > 0)
                {
                    _usedShields++;
                    UpdateValue();
                    return true;
                }

                return false;
            }
            else
            {
                if (_presetValue > 0)
                {
                    _presetValue--;
                    _usedShields++;
                    UpdateValue();
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Sets the preset counter to 5 in either mode. It also clears the used count, so in
        /// Currency mode earlier uses no longer reduce Shields and are no longer charged by
        /// PayForUsed.
        /// </summary>
        public void RefillShield()
        {
            _usedShields = 0;
            _presetValue = 5;
            UpdateValue();
        }

        /// <summary>
        /// Does nothing when no controller is attached. The state still changes; only the display
        /// is not updated.
        /// </summary>
        public void UpdateValue()
        {
            if (CurrencyController != null)
            {
                CurrencyController.SetCurrency(CurrencyID, Shields);
            }
        }

        /// <summary>
        /// Takes the cap and the balance and ignores shields already used; for example, max 3 and
        /// balance 10 give 3.
        /// </summary>
        public int GetShieldRefillNum()
        {
            return (int)MathHelper.Min(_maxShields, Currency.Instance.GetCurrency(CurrencyID));
        }

        /// <summary>
        /// Both branches turn AutoUpdate off and push the current count immediately. The Currency
        /// branch also points the controller at the Shields currency.
        /// </summary>
        private void SetType(ProviderType type)
        {
            _type = type;

            if (_type == ProviderType.PresetValue)
            {
                if (CurrencyController != null)
                {
                    CurrencyController.AutoUpdate = false;
                    CurrencyController.SetCurrency(CurrencyID, Shields);
                }
            }
            else
            {
                //Ensuring currenty is Shields when Type is set to Currency
                if (CurrencyController != null)
                {
                    CurrencyController.CurrencyID = CurrencyID.Shields;
                    CurrencyController.AutoUpdate = false;
                    CurrencyController.SetCurrency(CurrencyID, Shields);
                }
            }
        }

        /// <summary>
        /// Spends the used count from the balance only in Currency mode and does not reset
        /// _usedShields.
        /// </summary>
        internal void PayForUsed()
        {
            if (Type == ProviderType.Currency)
            {
                Currency.Instance.SpendCurrency(CurrencyID, _usedShields);
            }
        }
    }
}

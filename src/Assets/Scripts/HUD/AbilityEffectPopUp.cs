/*
 * Plays a short pop-up when a stat changes, showing a signed number with an attack or defense icon
 * on either the positive or the negative text/icon pair. Setting EffectType writes the enum value
 * to the animator's "Type" integer and fires its "Trigger", so the animator's states must use the
 * same integer values. ChangeDamage and ChangeArmor fill in the text and icon first and set
 * EffectType last, so the labels are in place when the animation starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.HUD
{
    public class AbilityEffectPopUp : MonoBehaviour
    {
        [SerializeField] private Animator _animator;

        [SerializeField] private Text _positiveNumber;

        [SerializeField] private Image _positiveIcon;

        [SerializeField] private Text _negativeNumber;

        [SerializeField] private Image _negativeIcon;

        [SerializeField] private Sprite _attackIcon;

        [SerializeField] private Sprite _defenseIcon;

        private AbilityEffectType _effectType;
        private readonly int _animatorHashType = Animator.StringToHash("Type");
        private readonly int _animatorHashTrigger = Animator.StringToHash("Trigger");

        /// <summary>
        /// The integer values go straight to the animator, so reordering these members changes
        /// which animation each one plays.
        /// </summary>
        public enum AbilityEffectType
        {
            StatIncrease,
            StatDecrease,
            Resistance,
            Heal,
            Revive,
            ResistanceGoal,
            Poison
        }

        public AbilityEffectType EffectType
        {
            get { return _effectType; }
            set
            {
                _effectType = value;
                if (_animator != null)
                {
                    _animator.SetInteger(_animatorHashType, (int)value);
                    _animator.SetTrigger(_animatorHashTrigger);
                }
            }
        }

        public void ChangeDamage(int diff)
        {
            // A diff of zero falls through both branches, so nothing changes and no animation
            // plays.
            if (diff > 0)
            {
                _positiveNumber.text = "+" + diff;
                _positiveIcon.sprite = _attackIcon;
                EffectType = AbilityEffectType.StatIncrease;
            }
            else if (diff < 0)
            {
                _negativeIcon.sprite = _attackIcon;
                // A negative int already prints with its minus sign, so no prefix is added here.
                _negativeNumber.text = diff.ToString();
                EffectType = AbilityEffectType.StatDecrease;
            }
        }

        public void ChangeArmor(int diff)
        {
            if (diff > 0)
            {
                // Armor changes are shown as percentages; for example, 15 becomes "+15%" and -10
                // becomes "-10%".
                _positiveNumber.text = "+" + diff + "%";
                _positiveIcon.sprite = _defenseIcon;
                EffectType = AbilityEffectType.StatIncrease;
            }
            else if (diff < 0)
            {
                _negativeNumber.text = diff + "%";
                _negativeIcon.sprite = _defenseIcon;
                EffectType = AbilityEffectType.StatDecrease;
            }
        }
    }
}

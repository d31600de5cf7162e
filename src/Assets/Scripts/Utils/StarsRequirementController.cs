/*
 * Keeps the owned and required star counts and writes each one into its Text label as soon as its
 * property is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Utils
{
    public class StarsRequirementController : MonoBehaviour
    {
        public Text OwnedStarsText;
        public Text RequiredStarsText;
        /// <summary>
        /// Both Text fields must be assigned before either property is set, because the setters
        /// write to the labels directly; nothing here compares the two counts.
        /// </summary>
        public int RequiredStars
        {
            get { return _requiredStars; }
            set { SetRequiredStars(value); }
        }

        private int _requiredStars;

        public int OwnedStars
        {
            get { return _ownedStars; }
            set { SetOwnedStars(value); }
        }

        private int _ownedStars;

        private void SetOwnedStars(int value)
        {
            _ownedStars = value;
            OwnedStarsText.text = _ownedStars.ToString();
        }

        private void SetRequiredStars(int value)
        {
            _requiredStars = value;
            RequiredStarsText.text = _requiredStars.ToString();
        }
    }
}

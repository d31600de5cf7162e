// Stand-in for I2 Localization (SetLanguage): a language button's component; OnClick (the target the button's
// onClick is wired to in the inspector) makes its language the current one.
using UnityEngine;

namespace I2.Loc
{
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        public void ApplyLanguage()
        {
            LocalizationManager.CurrentLanguage = _Language;
        }

        public void OnClick()
        {
            ApplyLanguage();
        }
    }
}

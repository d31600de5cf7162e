// Stand-in for I2 Localization (Localize): shows the translation of its term, with the parameters of the
// LocalizationParamsManager components beside it, in the Text of its GameObject; again whenever the term or the
// current language changes.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        [SerializeField]
        private string mTerm = "";

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize();
        }

        public void OnLocalize()
        {
            Text text = GetComponent<Text>();
            if (!enabled || !gameObject.activeInHierarchy || string.IsNullOrEmpty(mTerm) || text == null)
            {
                return;
            }
            string translation = LocalizationManager.GetTranslation(mTerm);
            foreach (LocalizationParamsManager parameters in GetComponents<LocalizationParamsManager>())
            {
                translation = parameters.ApplyParameters(translation);
            }
            text.text = translation;
        }

        private void OnEnable()
        {
            if (!LocalizationManager.ActiveLocalizers.Contains(this))
            {
                LocalizationManager.ActiveLocalizers.Add(this);
            }
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.ActiveLocalizers.Remove(this);
        }
    }
}

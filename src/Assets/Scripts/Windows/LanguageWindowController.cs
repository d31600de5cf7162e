/*
 * Language picker window that highlights the language currently in use. While the window is
 * enabled, each entry in LanguageButtonGameObjects that has a Button calls OnLanguageSet.
 * OnLanguageSet plays a click sound and moves Selection onto the button whose SetLanguage matches
 * LocalizationManager.CurrentLanguage. Selection is hidden while the window prepares to open, then
 * shown and repositioned once it has opened.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Scripts.Windows.Extensions;

namespace Assets.Scripts.Windows
{
    public class LanguageWindowController : PuppetBaseWindowController
    {
        [Space(10)]
        public GameObject[] LanguageButtonGameObjects;
        public RectTransform Selection;

        #region Lifetime
        private void OnEnable()
        {
            LinkButtons();
        }

        private void OnDisable()
        {
            UnlinkButtons();
        }
        #endregion

        #region Open/Close
        /// <summary>
        /// Hiding Selection here keeps the highlight out of view until OnWindowOpened has placed
        /// it.
        /// </summary>
        protected internal override void PrepareToOpenWindow(object context)
        {
            if (Selection != null)
            {
                Selection.gameObject.SetActive(false);
            }
        }

        protected internal override void OnWindowOpened()
        {
            if (Selection != null)
            {
                Selection.gameObject.SetActive(true);
            }

            UpdateSelection();
        }
        #endregion

        /// <summary>
        /// Takes the first button whose SetLanguage matches; with no match, or with missing
        /// references, Selection stays where it was.
        /// </summary>
        private void UpdateSelection()
        {
            if (LanguageButtonGameObjects != null && Selection != null)
            {
                for (int i = 0; i < LanguageButtonGameObjects.Length; i++)
                {
                    SetLanguage currentSetLang = LanguageButtonGameObjects[i].GetComponent<SetLanguage>();
                    if (currentSetLang != null && currentSetLang._Language == LocalizationManager.CurrentLanguage)
                    {
                        RectTransform btnTransf = LanguageButtonGameObjects[i].GetComponent<RectTransform>();
                        // Copies the world position, so Selection lands on the button whatever its
                        // parent.
                        Selection.position = btnTransf.position;

                        return;
                    }
                }
            }
        }

        private void LinkButtons()
        {
            if (LanguageButtonGameObjects != null)
            {
                for (int i = 0; i < LanguageButtonGameObjects.Length; i++)
                {
                    Button curentBtn = LanguageButtonGameObjects[i].GetComponent<Button>();

                    if (curentBtn != null)
                    {
                        curentBtn.onClick.AddListener(OnLanguageSet);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors LinkButtons, so re-enabling the window does not add a second OnLanguageSet per
        /// button.
        /// </summary>
        private void UnlinkButtons()
        {
            if (LanguageButtonGameObjects != null)
            {
                for (int i = 0; i < LanguageButtonGameObjects.Length; i++)
                {
                    Button curentBtn = LanguageButtonGameObjects[i].GetComponent<Button>();

                    if (curentBtn != null)
                    {
                        curentBtn.onClick.RemoveListener(OnLanguageSet);
                    }
                }
            }
        }

        private void OnLanguageSet()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            UpdateSelection();
        }
    }
}

/*
 * Window that plays a tutorial animation. The prefab passed as context is copied into the window,
 * its TutorialAnimSetup supplies the icon and the localized name and hint, and the OK button,
 * hidden on enable, appears after a delay and closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Windows.Tutorial
{
    public class TutorialAnimWindow : PuppetBaseWindowController
    {
        [Header("References")]
        public RectTransform ParentTransform;
        public Image MainIcon;
        public Localize NameLocalize;
        public Localize HintLocalize;
        public Button OkButton;

        [Header("Setup")]
        public float TimeToButtonShow = 1f;

        protected internal override void PrepareToOpenWindow(object context)
        {
            // With a null context nothing is built and this window does not reveal the button.
            if(context != null)
            {
                var root = (GameObject) context;
                var tutPrefab = Instantiate(root, ParentTransform);
                // Making it the first sibling draws the animation behind the window's other
                // children under ParentTransform.
                tutPrefab.transform.SetAsFirstSibling();

                // The setup is read from the passed prefab, not from the copy; without one, the
                // icon and texts keep their current values.
                var setup = root.GetComponent<TutorialAnimSetup>();
                if(setup != null)
                {
                    MainIcon.sprite = setup.TutorialIcon;
                    NameLocalize.SetTerm(setup.TutorialNameTerm.Term);
                    HintLocalize.SetTerm(setup.TutorialHintTerm.Term);
                }

                StartCoroutine(ShowHintButtonCoroutine());
            }
        }

        private void OnEnable()
        {
            if (OkButton != null)
            {
                OkButton.onClick.AddListener(OnOkButtonClick);
                OkButton.gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            if (OkButton != null)
            {
                OkButton.onClick.RemoveListener(OnOkButtonClick);
            }
        }

        private void OnOkButtonClick()
        {
            CloseWindow();
        }

        private IEnumerator ShowHintButtonCoroutine()
        {
            yield return new WaitForSecondsRealtime(TimeToButtonShow);
            OkButton.gameObject.SetActive(true);
        }
    }
}

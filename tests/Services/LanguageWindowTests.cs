/*
 * Drives the language window end to end. A source with English and German columns is registered
 * before the managers scene loads. The window prefab gets one SetLanguage button per language and
 * a selection frame, and a Localize label shows the Menu/Play term. Pressing the German button
 * must switch the current language, translate the label again and move the selection to that
 * button's height.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Windows;
using GameTests.View;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Services
{
    public class LanguageWindowTests
    {
        public LanguageWindowTests()
        {
            ViewHost.FreshEngine();
            // The source is registered in the constructor, so it exists before any scene loads;
            // its CSV holds one term with an English and a German text.
            Resources.Register(LocalizationManager.SourcePath, new TextAsset("Key,Type,Desc,English,German\nMenu/Play,Text,,Play,Spielen\n"));
        }

        // The language window's prefab: a button per language whose SetLanguage the inspector wires to the click,
        // and the selection frame.
        private static void LanguageButton(GameObject window, string language, float y)
        {
            var go = new GameObject(language, typeof(RectTransform));
            go.transform.SetParent(window.transform, false);
            go.transform.localPosition = new Vector3(0f, y, 0f);
            var setLanguage = go.AddComponent<SetLanguage>();
            setLanguage._Language = language;
            // A persistent listener naming OnClick takes the place of the inspector wiring, so
            // invoking onClick runs SetLanguage as the built prefab would.
            go.AddComponent<Button>().onClick.AddPersistentListener(setLanguage, "OnClick");
        }

        [Fact]
        public void PressingALanguageSwitchesTheTextsAndMovesTheSelectionToIt()
        {
            var languageWindow = ViewHost.Window(WindowID.LanguageWindow, go =>
            {
                var window = go.AddComponent<LanguageWindowController>();
                LanguageButton(go, "English", 100f);
                LanguageButton(go, "German", -100f);
                // The array order matters. Index 0 is English at y 100 and index 1 is German at y
                // -100, which the later Selection asserts and the button press rely on.
                window.LanguageButtonGameObjects = new[] { go.transform.Find("English").gameObject, go.transform.Find("German").gameObject };
                window.Selection = (RectTransform)new GameObject("Selection", typeof(RectTransform)).transform;
                window.Selection.SetParent(go.transform, false);
            });
            Text label = null;
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(languageWindow);
                new GameObject("SoundModel").AddComponent<SoundModel>();
                label = new GameObject("PlayLabel").AddComponent<Text>();
                label.gameObject.AddComponent<Localize>().SetTerm("Menu/Play");
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");

            var window = (LanguageWindowController)Game.WindowMgr.OpenWindow(WindowID.LanguageWindow, null).WindowController;
            // After one frame the label shows the English text and the selection sits on the
            // English button at y 100, checked to three decimals.
            Host.Frame();
            Assert.Equal("Play", label.text);
            Assert.Equal(100f, window.Selection.position.y, 3);

            // Index 1 is the German button, so after this press the selection must move to y -100.
            window.LanguageButtonGameObjects[1].GetComponent<Button>().onClick.Invoke();

            Assert.Equal("German", LocalizationManager.CurrentLanguage);
            Assert.Equal("Spielen", label.text);
            Assert.Equal(-100f, window.Selection.position.y, 3);
            Assert.Empty(Host.Errors);
        }
    }
}

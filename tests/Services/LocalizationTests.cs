/*
 * Checks that DifficultyDisplay, through DifficultyLocalization, sets its label's Localize term
 * from a stars level. Level 1 shows the Easy term and level 3 the Hard term, read from a
 * registered English and German source whose current language yields the English texts.
 */
using Assets.Scripts.Graphic;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.I2Utils;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameTests.View;

namespace GameTests.Services
{
    public class LocalizationTests
    {
        private const string Languages =
            "Key,Type,Desc,English,German\n" +
            "Difficulty/Easy,Text,,Easy,Leicht\n" +
            "Difficulty/Hard,Text,,Hard,Schwer\n";

        public LocalizationTests()
        {
            ViewHost.FreshEngine();
            Resources.Register(LocalizationManager.SourcePath, new TextAsset(Languages));
        }

        /// <summary>
        /// Builds a bare label whose Text and Localize share one GameObject, handing back the
        /// Localize through the out parameter so the test can give it to DifficultyLocalization.
        /// </summary>
        private static Text Label(out Localize localize)
        {
            var go = new GameObject("Label");
            var text = go.AddComponent<Text>();
            localize = go.AddComponent<Localize>();
            return text;
        }

        [Fact]
        public void DifficultyShowsTheTermOfItsStarsLevel()
        {
            Localize localize;
            Text text = Label(out localize);
            var localization = new GameObject("Difficulty").AddComponent<DifficultyLocalization>();
            localization.Localize = localize;
            localization.Easy = new I2TermSelector { Term = "Difficulty/Easy" };
            localization.Hard = new I2TermSelector { Term = "Difficulty/Hard" };
            var display = localization.gameObject.AddComponent<DifficultyDisplay>();
            display.DifficultyLocalization = localization;
            Host.Frame();

            // SetDificulty is called directly, with no frame between the call and the assert, so
            // the label text must change at once.
            display.SetDificulty(1);
            Assert.Equal("Easy", text.text);

            display.SetDificulty(3);
            Assert.Equal("Hard", text.text);
        }
    }
}

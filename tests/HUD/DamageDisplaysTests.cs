/*
 * Checks that the damage display manager reuses its display objects. A display that was shown and
 * then hidden takes the next value. A display that is still showing gets a new sibling instead.
 * This must hold even after the manager is disabled and enabled again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.HUD
{
    public class DamageDisplaysTests
    {
        public DamageDisplaysTests()
        {
            Host.Reset();
        }

        [Fact]
        public void AHiddenDisplayIsReusedAndAShownOneIsNotAlsoAfterTheManagerWasDisabledAndEnabled()
        {
            var prefab = Host.Prefab("DamageDisplay", go =>
            {
                var display = go.AddComponent<DamageDisplay>();
                display.DamageValueText = go.AddComponent<Text>();
                display.Animator = go.AddComponent<Animator>();
                go.SetActive(false);
            });
            DamageDisplaysManager manager = null;
            Host.LoadScene("Match", () =>
            {
                manager = new GameObject("Damages").AddComponent<DamageDisplaysManager>();
                manager.DamageDisplayPrefab = prefab;
            });

            manager.ShowDamage(5);
            var first = manager.GetComponentInChildren<DamageDisplay>();
            Assert.Equal("-5", first.DamageValueText.text);
            first.gameObject.SetActive(false);

            // Turning the manager off and on in between must not make it forget the hidden display
            // it already built.
            manager.enabled = false;
            manager.enabled = true;
            manager.ShowDamage(3);
            manager.ShowDamage(4);

            // GetComponentsInChildren skips inactive objects, so a count of 2 means both displays
            // are showing now.
            var shown = manager.GetComponentsInChildren<DamageDisplay>();
            Assert.Equal(2, shown.Length);
            // The first display, hidden before, now reads -3, which shows it was reused rather
            // than replaced by a new one.
            Assert.Equal("-3", first.DamageValueText.text);
            Assert.Equal("-4", shown[1].DamageValueText.text);
        }
    }
}

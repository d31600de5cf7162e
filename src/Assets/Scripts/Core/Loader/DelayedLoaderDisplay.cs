/*
 * Holds the loader screen's extra controls: the percentage readout and the continue button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Loader
{
    public class DelayedLoaderDisplay : LoaderDisplay
    {
        public GameObject LoadPercentageGO;
        public Button ContinueButton;
        public GameObject ContinueButtonGO;
    }
}

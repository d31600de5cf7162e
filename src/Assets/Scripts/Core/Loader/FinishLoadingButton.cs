/*
 * A component that only holds a Button reference, assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Loader {
    public class FinishLoadingButton : MonoBehaviour {

        public Button Button;

    }
}

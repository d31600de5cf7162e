/*
 * Drives the soft mask's CutOff from a cooldown button each frame as elapsed time over timeout,
 * which Mathf.Lerp clamps to 0..1; for example, 3 of 12 seconds gives 0.25.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(SoftMaskScript))]
    public class CooldownEffect_SAUIM : MonoBehaviour
    {
        public CooldownButton cooldown;

        private SoftMaskScript sauim;

        private void Start()
        {
            if (cooldown == null)
            {
                Debug.LogError((object)"Missing Cooldown Button assignment");
            }
            sauim = GetComponent<SoftMaskScript>();
        }

        private void Update()
        {
            sauim.CutOff = Mathf.Lerp(0f, 1f, cooldown.CooldownTimeElapsed / cooldown.CooldownTimeout);
        }
    }
}

/*
 * Shows an upgrade hint animation only while the app has been opened fewer than 20 times and no
 * card upgrade has been bought. On enable, it otherwise turns itself off. While shown, it waits
 * for the shared hint-disappear signal and then plays its exit animation.
 */
using static Assets.Scripts.Data.GlobalData;
using UnityEngine;

namespace Assets.Scripts.Graphic.Hints
{
    public class UpgradePlayerHintController : MonoBehaviour
    {
        private void OnEnable()
        {
            if (ApplicationData.AppOpenCount < 20 && !HintsData.CardUpgradeBought)
            {
                HintsData.OnHintDissapearSignal.AddListener(DeactivateHint);
                GetComponent<Animator>().SetBool("Created", true);
            }
            else
            {
                // Deactivating here also runs OnDisable, which removes the listener.
                gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            HintsData.OnHintDissapearSignal.RemoveListener(DeactivateHint);
        }

        private void DeactivateHint()
        {
            GetComponent<Animator>().SetBool("Created", false);
            GetComponent<Animator>().SetTrigger("Destroy");
        }
    }
}

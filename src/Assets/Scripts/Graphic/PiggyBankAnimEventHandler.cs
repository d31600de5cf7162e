/*
 * Gives animation events a public method that plays the piggy shaking clip from the sound model
 * through the sound manager.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Timers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic
{
    public class PiggyBankAnimEventHandler : MonoBehaviour
    {
        public void PlayShakeSound()
        {
            SoundManager.PlaySFX(SoundModel.Instance.PiggyShaking);
        }
    }
}

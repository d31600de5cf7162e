/*
 * Shows the local player's crowns from PlayfabManager whenever the object is enabled; later
 * changes appear only after the next enable.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Playfab;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.HUD
{
    public class CrownsDisplayPlayer : MonoBehaviour
    {
        public Text CrownsText;
        
        private void OnEnable()
        {
            CrownsText.text = PlayfabManager.Instance.Crowns.ToString();
        }
    }
}

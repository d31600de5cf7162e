/*
 * Each time the object is enabled, writes the current opponent's crown count into CrownsText; if
 * no opponent is set, the text is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.HUD
{
    public class CrownsDisplayOpponent : MonoBehaviour
    {
        public Text CrownsText;
        
        private void OnEnable()
        {
            if (MultiplayerData.CurrentOpponent == null)
            {   
                return;
            }
            
            CrownsText.text = MultiplayerData.CurrentOpponent.Crowns.ToString();
        }
    }
}

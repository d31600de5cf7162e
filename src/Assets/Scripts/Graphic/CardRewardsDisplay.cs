using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic
{
    /// <summary>
    /// The after-match card reward, opened with its chest button.
    /// </summary>
    public class CardRewardsDisplay : MonoBehaviour
    {
        public Button ChestButton;
    }
}
